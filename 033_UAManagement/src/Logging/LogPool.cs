/*
 * Hands out one CLoggerInst per ProductName and creates it on the first request, with a FileLogger
 * for that product.
 */
using System.Collections.Generic;

namespace UAManagement.Logging
{
    public static class LogPool
    {
        private static Dictionary<string, CLoggerInst> _loggerlist = new Dictionary<string, CLoggerInst>();
        public static CLoggerInst Get(ProductName typ)
        {
            // The lock covers both lookup and add, so concurrent first calls for a product create
            // only one logger, and only one FileLogger deletes the old file.
            lock (_loggerlist)
            {
                CLoggerInst logger;
                if (_loggerlist.TryGetValue(typ.ToString(), out logger)) { return logger; }
                logger = new CLoggerInst();
                // Pooled loggers get only a file logger; a DB logger must be set on the returned
                // instance before WriteDBLogEntry is called.
                logger.SetLogger(new FileLogger(typ.ToString()));

                _loggerlist.Add(typ.ToString(), logger);

                return logger;

            }
        }
    }
}
