// Stand-in for the Dynamicweb platform's API: in-memory state of one site, keyed by the site's folder,
// so a fresh site folder starts with fresh state.
using System;
using System.Collections.Generic;
using System.Web;

namespace Dynamicweb
{
    internal static class Site
    {
        private static readonly Dictionary<string, Dictionary<Type, object>> sites = new Dictionary<string, Dictionary<Type, object>>();

        /// <summary>The site's one instance of T.</summary>
        public static T Get<T>() where T : new()
        {
            var root = HttpContext.Current?.Server.MapPath("/") ?? string.Empty;
            lock (sites)
            {
                if (!sites.TryGetValue(root, out var state))
                {
                    sites[root] = state = new Dictionary<Type, object>();
                }
                if (!state.TryGetValue(typeof(T), out var value))
                {
                    state[typeof(T)] = value = new T();
                }
                return (T)value;
            }
        }

        /// <summary>The site's list of T.</summary>
        public static List<T> List<T>() => Get<Store<T>>().Items;

        /// <summary>Keeps a newly saved object in the site's list of T and gives it the next id.</summary>
        public static int Add<T>(T item)
        {
            List<T>().Add(item);
            return ++Get<Store<T>>().LastId;
        }

        internal class Store<T>
        {
            public readonly List<T> Items = new List<T>();
            public int LastId;
        }
    }
}
