// Stand-in of the vendor's portal: the result wrappers of its answers. Every service's wrappers
// carry IsSuccessful, ErrorList, LastServerTimeStamp and Result; the synchronisation ones also
// ServerSideCount, ServerSideMaxTimeStamp and ServerSideMaxTimeStampExtra1.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PortalServer.Services
{
    public static class Reply
    {
        /// <summary>A successful answer holding the result.</summary>
        public static T Ok<T>(object result) where T : new()
        {
            var reply = new T();
            Set(reply, "IsSuccessful", true);
            Set(reply, "ErrorList", new string[0]);
            Set(reply, "LastServerTimeStamp", (DateTimeOffset?)DateTimeOffset.UtcNow);
            Set(reply, "Result", result);
            return reply;
        }

        /// <summary>A synchronisation answer: the records newer than the client's time stamp, with the
        /// number of records the portal holds and the newest time stamp among them.</summary>
        public static T Sync<T, TItem>(IEnumerable<TItem> held, Func<TItem, DateTimeOffset> stamp, DateTimeOffset since, Func<TItem, object> select, DateTimeOffset? extra1 = null) where T : new()
        {
            TItem[] all = held.ToArray();
            T reply = Ok<T>(all.Where(i => stamp(i) > since).Select(select).ToList());
            Set(reply, "ServerSideCount", (long)all.Length);
            Set(reply, "ServerSideMaxTimeStamp", all.Length == 0 ? (DateTimeOffset?)null : all.Max(stamp));
            Set(reply, "ServerSideMaxTimeStampExtra1", extra1);
            return reply;
        }

        /// <summary>A refusal: the client throws the first error.</summary>
        public static T Fail<T>(string error) where T : new()
        {
            var reply = new T();
            Set(reply, "IsSuccessful", false);
            Set(reply, "ErrorList", new[] { error });
            return reply;
        }

        static void Set(object reply, string name, object value)
        {
            PropertyInfo property = reply.GetType().GetProperty(name);
            if (property == null)
            {
                return;
            }
            // A list of results becomes the wrapper's typed array.
            if (property.PropertyType.IsArray && value is System.Collections.IList list)
            {
                Array array = Array.CreateInstance(property.PropertyType.GetElementType(), list.Count);
                list.CopyTo(array, 0);
                value = array;
            }
            property.SetValue(reply, value);
        }
    }
}
