/*
 * Single shared do-nothing disposable; the private constructor makes Instance the only one.
 */
using System;

namespace Logging
{
    internal class NullScope : IDisposable
    {
        public static readonly NullScope Instance = new NullScope();

        private NullScope()
        {
        }

        public void Dispose()
        {
        }
    }
}
