// Stand-in for the maker's Telvibex.Common.DataServiceBase: the base of a data service, holding
// the database password and the logging service that the derived service uses.
using Telvibex.LoggingService;

namespace Telvibex.Common
{
    public abstract partial class DataServiceBase
    {
        protected string _drowssap;

        protected ILoggingService _loggingService;

        public abstract string ConnectionString { get; }

        public abstract void Init(string drowssap);

        public abstract void UpdatePasswordIfNecessary();
    }
}
