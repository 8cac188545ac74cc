/*
 * Stand-in for the maker's service connection watch (Telvibex.Common.App.Interaction.Provider):
 * once started, raises OnConnectionHaveToCheck at once and then every given number of seconds,
 * on the synchronization context (UI thread) that started it.
 */
using System;
using System.Threading;

namespace Telvibex.Common.App.Interaction.Provider
{
    public partial class ServiceConnectionWatchProvider : IDisposable
    {
        private readonly int _intervalSeconds;
        private Timer _timer;
        private SynchronizationContext _context;

        public ServiceConnectionWatchProvider(int intervalSeconds)
        {
            _intervalSeconds = intervalSeconds;
        }

        public event Action OnConnectionHaveToCheck;

        public void Start()
        {
            Stop();
            _context = SynchronizationContext.Current;
            _timer = new Timer(_ => RaiseCheck(), null, TimeSpan.Zero, TimeSpan.FromSeconds(_intervalSeconds));
        }

        public void Stop()
        {
            _timer?.Dispose();
            _timer = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private void RaiseCheck()
        {
            if (_context != null)
                _context.Post(_ => OnConnectionHaveToCheck?.Invoke(), null);
            else
                OnConnectionHaveToCheck?.Invoke();
        }
    }
}
