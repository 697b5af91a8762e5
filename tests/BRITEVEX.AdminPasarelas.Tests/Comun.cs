using BRITEVEX.AdminPasarelas.DAO.Repositorios;
using BRITEVEX.AdminPasarelas.Helpers;
using BRITEVEX.AdminPasarelas.IoC;
using BRITEVEX.AdminPasarelas.Model;
using PSEHostingStub;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

//Mono en arm64 se cayo cargando clases desde varias clases de prueba a la vez: corren una tras otra
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BRITEVEX.AdminPasarelas.Tests
{
    /// <summary>
    /// Lo que hace la aplicacion web que llama a la libreria: registrar los servicios y armar el pago
    /// </summary>
    public static class Comun
    {
        /// <summary>
        /// Runs once per test process, on the first NuevoPago. It registers the services and starts
        /// the ACH stub on the port taken from urlAchService. Lazy keeps a second caller from
        /// starting it twice.
        /// </summary>
        private static readonly Lazy<bool> registro = new Lazy<bool>(() =>
        {
            AdminIOCServices.Register();
            //el servicio PSE de ACH en la direccion de urlAchService
            Uri ach = new Uri(ConfigurationManager.AppSettings["urlAchService"]);
            new PSEHostingServer(ach.Port, ConfigurationManager.AppSettings["ticketOfficeID"], ConfigurationManager.AppSettings["password"]).Start();
            return true;
        });

        public static PaymentDataModel NuevoPago(TypePaymentMethod tipo, PaymentMethod pasarela, string urlRespuesta = "http://127.0.0.1:9/comercio")
        {
            // Read only to force the one-time setup before any payment is built.
            bool iniciado = registro.Value;
            // Base 100000 plus tax 19000 gives the total of 119000, on the payment and on its
            // single detail line. The order of ReferenciasPago matters, since tests expect the
            // second entry where a single reference is sent.
            return new PaymentDataModel
            {
                UrlResponse = urlRespuesta,
                TypePaymentMethod = tipo,
                PaymentMethod = pasarela,
                UserId = "tienda",
                Currency = "COP",
                Description = "Poliza hogar",
                TotalAmmount = 119000,
                Tax = 19000,
                TaxReturnBase = 100000,
                BuyerEmail = "comprador@example.com",
                ipAddress = "127.0.0.1",
                urlConfirmation = "http://127.0.0.1:9/confirmacion",
                ReferenciasPago = new List<string> { "POL-1", "CLI-2", "REF-3", "REF-4" },
                Details = new List<PaymentDetailModel>
                {
                    new PaymentDetailModel { Description = "Prima", TotalAmmount = 119000, TaxReturnBase = 100000, Tax = 19000 }
                }
            };
        }

        public static PaymentRequest Procesar(PaymentDataModel pago)
        {
            // Before the payment is stored, the gateway can only be chosen by type and method.
            // After that, tests use the IdRecaudo overload.
            return Helper.CreateInstance(pago.TypePaymentMethod, pago.PaymentMethod).PaymentProcess(pago);
        }

        /// <summary>
        /// Espera la fila de control que deja el hilo (PRP: consulta a PSE, SRC: envio al comercio)
        /// </summary>
        public static ThreadControl EsperarHilo(string idRecaudo, string tipo, int segundos = 30)
        {
            // Polls every 300 ms until the deadline. It returns null on timeout, so a caller
            // reading .error then fails with a NullReferenceException.
            for (DateTime fin = DateTime.Now.AddSeconds(segundos); DateTime.Now < fin; Thread.Sleep(300))
            {
                using (RepositoryPayments repositorio = new RepositoryPayments())
                {
                    ThreadControl control = repositorio.ThreadControl.Listar().FirstOrDefault(t => t.id_recaudo == idRecaudo && t.type_thread == tipo);
                    if (control != null)
                    {
                        return control;
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// El comercio: recibe en url_respuesta la confirmacion que envian los hilos de la libreria
    /// </summary>
    public sealed class Comercio : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly TaskCompletionSource<string> confirmacion = new TaskCompletionSource<string>();
        public string Url { get; }
        public int Recibidas { get; private set; }

        public Comercio(HttpStatusCode codigo = HttpStatusCode.OK)
        {
            // Port 0 makes the system pick a free port. The port is released again so that
            // HttpListener can bind it.
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            int puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            // HttpListener prefixes have to end with a slash.
            Url = "http://127.0.0.1:" + puerto + "/comercio/";
            listener.Prefixes.Add(Url);
            listener.Start();
            //responde cada envio con el codigo dado; guarda el primero
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    // Closing the listener in Dispose makes this call throw, and that is what ends
                    // the loop.
                    HttpListenerContext contexto = listener.GetContext();
                    string cuerpo = new StreamReader(contexto.Request.InputStream).ReadToEnd();
                    contexto.Response.StatusCode = (int)codigo;
                    contexto.Response.Close();
                    Recibidas++;
                    // Only the first body completes the task. Later sends are only counted, and
                    // the retry test relies on that count.
                    confirmacion.TrySetResult(cuerpo);
                }
            });
        }

        public string EsperarConfirmacion(int segundos = 30)
        {
            // Null if nothing arrived in time.
            return confirmacion.Task.Wait(TimeSpan.FromSeconds(segundos)) ? confirmacion.Task.Result : null;
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
