/*
 * Tracks the current ProcessingContext per async flow. Push sets a context and returns a handle;
 * disposing the handle restores the value that was current before, so nested pushes unwind in
 * order.
 */
using System;
using System.Threading;

namespace OnvifServer
{
  public static class RequestContext
  {
    private static readonly AsyncLocal<ProcessingContext?> _current = new();

    /// <summary>
    /// Throws instead of returning null when nothing has been pushed on this flow.
    /// </summary>
    public static ProcessingContext Current =>
      _current.Value ?? throw new InvalidOperationException("RequestContext.Current is not set.");

    public static IDisposable Push(ProcessingContext ctx)
    {
      var prior = _current.Value;
      _current.Value = ctx;
      return new Popper(prior);
    }

    private sealed class Popper : IDisposable
    {
      private readonly ProcessingContext? _prior;
      private bool _disposed;

      public Popper(ProcessingContext? prior) => _prior = prior;

      public void Dispose()
      {
        // A second Dispose does nothing, so the prior value is restored only once.
        if (_disposed) return;
        _disposed = true;
        _current.Value = _prior;
      }
    }
  }
}
