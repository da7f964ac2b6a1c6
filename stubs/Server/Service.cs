// Stand-in server services: the base every online service stand-in derives from.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace StandInServer
{
    // A service registers its ops with On(...) in its constructor; a handler's return value is the reply's result
    // (serialized with Json.NET; null is fine); throw ServiceError for an error reply. Handlers run under Server.Lock.
    public class Service
    {
        public Server Server { get; internal set; }
        readonly Dictionary<string, Func<Session, JObject, object>> ops = new Dictionary<string, Func<Session, JObject, object>>();

        protected void On(string op, Func<Session, JObject, object> handler) => ops[op] = handler;

        public virtual object Handle(Session session, string op, JObject args)
        {
            if (op == null || !ops.TryGetValue(op, out var handler)) throw new ServiceError("unknown op: " + op);
            return handler(session, args);
        }

        // The session's connection has closed.
        public virtual void Closed(Session session) { }
    }

    public class ServiceError : Exception
    {
        public ServiceError(string message) : base(message) { }
    }
}
