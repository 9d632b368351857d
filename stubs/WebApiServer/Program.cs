using System;

namespace WebApiServer
{
    /// <summary>
    /// Runs the paged JSON API stand-in alone: WebApiServer.exe [port] [itemsKey] [apiKey]; it serves
    /// the resource "documents" with five items until Enter is pressed.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 0;
            string itemsKey = args.Length > 1 ? args[1] : "items";
            string apiKey = args.Length > 2 ? args[2] : "key";
            using (var server = new PagedJsonApiServer(itemsKey, apiKey, "127.0.0.1", port))
            {
                var items = new string[5];
                for (int i = 0; i < items.Length; i++)
                {
                    items[i] = "{\"id\":" + (i + 1) + ",\"number\":\"D-" + (i + 1) + "\"}";
                }
                server.AddResource("documents", items);
                Console.WriteLine("Serving " + server.BaseUrl + "/documents (items key '" + itemsKey + "', API key '" + apiKey + "'); Enter stops.");
                Console.ReadLine();
            }
        }
    }
}
