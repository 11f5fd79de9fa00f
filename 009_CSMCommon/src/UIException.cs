/*
 * Serializable exception built only from a message string.
 */
using System;

namespace CSM.Common
{
    [Serializable]
    public class UIException : Exception
    {
        public UIException(string message)
            : base(message)
        {
        }
    }
}
