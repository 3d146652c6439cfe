// Stand-in for a notification web service (the connector's INotifyProvider over SOAP), so that
// web-service profiles have something to talk to here. Not the real service.
//
//   dotnet run --project stubs/NotifyService -- --urls http://127.0.0.1:PORT
//       --user NAME --password SECRET --reminders /path/Reminders.xml
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using SoapCore;

namespace MivoVio.NotifyService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            NotifyService.Configure(builder.Configuration["user"] ?? "", builder.Configuration["password"] ?? "", builder.Configuration["reminders"] ?? "Reminders.xml");

            builder.Services.AddSoapCore();
            builder.Services.AddSingleton<NotifyService>();

            WebApplication app = builder.Build();
            ((IApplicationBuilder)app).UseSoapEndpoint<NotifyService>("/NotifyService.asmx", new SoapEncoderOptions(), SoapSerializer.XmlSerializer);
            app.Run();
        }
    }
}
