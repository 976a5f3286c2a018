// Stand-in of the shop's catalogue web service (Service1): answers the SOAP 1.1 call GetItems at
// /Service1.svc with the items of Items.xml, which holds them in the data contract's own form.
// Start it with --urls and the address that src/ServiceReferences.ClientConfig gives.
using System;
using System.IO;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;

namespace SnowboardShopService
{
    public class Program
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Tempuri = "http://tempuri.org/";

        public static void Main(string[] args)
        {
            Start(args).WaitForShutdown();
        }

        public static WebApplication Start(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            WebApplication application = builder.Build();
            application.MapPost("/Service1.svc", new RequestDelegate(Answer));
            application.Start();
            return application;
        }

        private static System.Threading.Tasks.Task Answer(HttpContext context)
        {
            if (context.Request.Headers["SOAPAction"] != "\"http://tempuri.org/Service1/GetItems\"")
            {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                return context.Response.WriteAsync("Unknown action " + context.Request.Headers["SOAPAction"]);
            }
            XElement items = XElement.Load(Path.Combine(AppContext.BaseDirectory, "Items.xml"));
            XElement envelope = new XElement(Soap + "Envelope",
                new XElement(Soap + "Body",
                    new XElement(Tempuri + "GetItemsResponse",
                        new XElement(Tempuri + "GetItemsResult", items.Elements()))));
            context.Response.ContentType = "text/xml; charset=utf-8";
            return context.Response.WriteAsync(envelope.ToString(SaveOptions.DisableFormatting));
        }
    }
}
