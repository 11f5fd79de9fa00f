/*
 * Carries a list of integer resources plus an active flag that defaults to true when left unset.
 */
using System.Collections.Generic;

namespace IxriVex
{
    public class ChannelListUpdatedEventArgs
    {
        #region Public Properties

        public bool IsActive { get; set; } = true;
        public List<int> Resources { get; set; }

        #endregion Public Properties
    }
}
