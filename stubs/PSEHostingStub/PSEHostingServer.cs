// Sustituto del servicio web PSE Hosting de ACH Colombia (PSEHostingWS), que no se puede tener aqui.
// Escucha solo en 127.0.0.1 y responde en SOAP lo que lee el cliente PSEHostingWS de BRITEVEX.AdminPasarelas:
// createTransactionPaymentHosting y getTransactionInformationHosting, con las transacciones en memoria.
// La pagina de bancos (urlAchBankList + PaymentIdentifier) liquida la transaccion como lo haria el banco.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace PSEHostingStub
{
    public class PSEHostingServer
    {
        private static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace ws = "http://www.achcolombia.com.co/PSEHostingWS";
        private static readonly string[] estadosBanco = { "OK", "FAILED", "NOT_AUTHORIZED", "PENDING" };

        private readonly HttpListener listener = new HttpListener();
        private readonly string ticketOfficeID;
        private readonly string password;
        private readonly Random aleatorio = new Random();
        //transacciones por paymentID
        private readonly Dictionary<string, Transaccion> transacciones = new Dictionary<string, Transaccion>();

        private class Transaccion
        {
            public Dictionary<string, string> Datos;
            public string Identificador;
            public string Estado = "CREATED";
            public string BankCode;
            public string BankName;
            public string TrazabilityCode;
            public int CycleNumber;
            public DateTime SolicitedDate = DateTime.Now;
        }

        public PSEHostingServer(int puerto, string ticketOfficeID, string password)
        {
            this.ticketOfficeID = ticketOfficeID;
            this.password = password;
            listener.Prefixes.Add("http://127.0.0.1:" + puerto + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(Atender) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Atender()
        {
            while (listener.IsListening)
            {
                HttpListenerContext contexto;
                try
                {
                    contexto = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                string tipo = "text/plain; charset=utf-8";
                string respuesta;
                lock (transacciones)
                {
                    if (contexto.Request.HttpMethod == "POST")
                    {
                        tipo = "text/xml; charset=utf-8";
                        respuesta = AtenderSoap(contexto);
                    }
                    else
                    {
                        respuesta = PaginaBanco(contexto);
                    }
                }
                byte[] cuerpo = Encoding.UTF8.GetBytes(respuesta);
                contexto.Response.ContentType = tipo;
                contexto.Response.ContentLength64 = cuerpo.Length;
                contexto.Response.OutputStream.Write(cuerpo, 0, cuerpo.Length);
                contexto.Response.Close();
            }
        }

        private string AtenderSoap(HttpListenerContext contexto)
        {
            XDocument sobre;
            using (StreamReader lector = new StreamReader(contexto.Request.InputStream, Encoding.UTF8))
            {
                sobre = XDocument.Parse(lector.ReadToEnd());
            }
            XElement operacion = sobre.Root.Element(soap + "Body").Elements().First();
            Dictionary<string, string> valores = operacion.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value);

            XElement resultado;
            switch (operacion.Name.LocalName)
            {
                case "createTransactionPaymentHosting":
                    resultado = CrearTransaccion(valores, operacion.Element(ws + "fields"));
                    break;
                case "getTransactionInformationHosting":
                    resultado = InformacionTransaccion(valores);
                    break;
                default:
                    contexto.Response.StatusCode = 500;
                    return new XDocument(new XElement(soap + "Envelope", new XElement(soap + "Body",
                        new XElement(soap + "Fault", new XElement("faultcode", "soap:Client"),
                            new XElement("faultstring", "Operacion no soportada: " + operacion.Name.LocalName))))).ToString();
            }
            return new XDocument(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body",
                new XElement(ws + operacion.Name.LocalName + "Response", resultado)))).ToString();
        }

        private XElement CrearTransaccion(Dictionary<string, string> valores, XElement campos)
        {
            string error = null;
            decimal valor;
            if (string.IsNullOrWhiteSpace(Valor(valores, "email")))
            {
                error = "El correo electronico del comprador es obligatorio";
            }
            else if (!decimal.TryParse(Valor(valores, "amount"), NumberStyles.Number, CultureInfo.InvariantCulture, out valor) || valor <= 0)
            {
                error = "El valor de la transaccion debe ser mayor a cero";
            }
            if (error != null)
            {
                return new XElement(ws + "createTransactionPaymentHostingResult",
                    new XElement(ws + "ReturnCode", "ERRORS"),
                    new XElement(ws + "ErrorMessage", error));
            }

            //los campos adicionales se guardan como Name=Value
            valores["fields"] = campos == null ? "" : string.Join(";", campos.Elements().Select(c => (string)c.Element(ws + "Name") + "=" + (string)c.Element(ws + "Value")));
            Transaccion transaccion = new Transaccion { Datos = valores, Identificador = Guid.NewGuid().ToString("N") };
            transacciones[valores["paymentID"]] = transaccion;

            return new XElement(ws + "createTransactionPaymentHostingResult",
                new XElement(ws + "ReturnCode", "OK"),
                new XElement(ws + "PaymentIdentifier", transaccion.Identificador));
        }

        private XElement InformacionTransaccion(Dictionary<string, string> valores)
        {
            XName resultado = ws + "getTransactionInformationHostingResult";
            Transaccion t;
            if (Valor(valores, "ticketOfficeID") != ticketOfficeID || Valor(valores, "password") != password)
            {
                return new XElement(resultado,
                    new XElement(ws + "ReturnCode", "INVALIDTICKETORPASSWORD"),
                    new XElement(ws + "ErrorMessage", "Codigo de taquilla o clave invalidos"));
            }
            if (!transacciones.TryGetValue(Valor(valores, "paymentID") ?? "", out t))
            {
                return new XElement(resultado,
                    new XElement(ws + "ReturnCode", "INVALIDPAYMENTID"),
                    new XElement(ws + "ErrorMessage", "No existe la transaccion " + Valor(valores, "paymentID")));
            }
            return new XElement(resultado,
                new XElement(ws + "ReturnCode", "OK"),
                new XElement(ws + "State", t.Estado),
                new XElement(ws + "PaymentID", t.Datos["paymentID"]),
                new XElement(ws + "Amount", t.Datos["amount"]),
                new XElement(ws + "VATAmount", Valor(t.Datos, "vatAmount") ?? "0"),
                Elemento("BankCode", t.BankCode),
                Elemento("BankName", t.BankName),
                Elemento("ServiceCode", Valor(t.Datos, "serviceCode")),
                Elemento("TrazabilityCode", t.TrazabilityCode),
                new XElement(ws + "CycleNumber", t.CycleNumber),
                Elemento("Reference1", Valor(t.Datos, "referenceNumber1")),
                Elemento("Reference2", Valor(t.Datos, "referenceNumber2")),
                Elemento("Reference3", Valor(t.Datos, "referenceNumber3")),
                new XElement(ws + "SolicitedDate", t.SolicitedDate));
        }

        /// <summary>
        /// GET urlAchBankList + PaymentIdentifier &amp;State=OK|FAILED|NOT_AUTHORIZED|PENDING&amp;BankCode=..&amp;BankName=..
        /// </summary>
        private string PaginaBanco(HttpListenerContext contexto)
        {
            string identificador = contexto.Request.QueryString["ID"];
            string estado = contexto.Request.QueryString["State"];
            Transaccion t = transacciones.Values.FirstOrDefault(x => x.Identificador == identificador);
            if (t == null)
            {
                contexto.Response.StatusCode = 404;
                return "No existe la transaccion " + identificador;
            }
            if (!estadosBanco.Contains(estado))
            {
                contexto.Response.StatusCode = 400;
                return "Transaccion " + t.Datos["paymentID"] + " en estado " + t.Estado + ": indique State=" + string.Join("|", estadosBanco) + ", BankCode y BankName";
            }
            t.Estado = estado;
            t.BankCode = contexto.Request.QueryString["BankCode"];
            t.BankName = contexto.Request.QueryString["BankName"];
            t.TrazabilityCode = aleatorio.Next(100000000, 999999999).ToString();
            //ciclo de compensacion ACH segun la hora del dia
            t.CycleNumber = DateTime.Now.Hour / 4 + 1;
            return "Transaccion " + t.Datos["paymentID"] + " " + t.Estado + " CUS " + t.TrazabilityCode;
        }

        private static string Valor(Dictionary<string, string> valores, string nombre)
        {
            string valor;
            return valores.TryGetValue(nombre, out valor) ? valor : null;
        }

        private static XElement Elemento(string nombre, string valor)
        {
            return valor == null ? null : new XElement(ws + nombre, valor);
        }
    }
}
