/*
 * Command-line driver that runs one gateway operation per call and prints its result. The first
 * argument picks the operation. Each branch gets an IPaymentGateway from Helper.CreateInstance, by
 * payment type and method for "pay" and by the collection id in args[1] for the rest. Results go
 * to standard output, mostly as indented JSON through Imprimir. Usage and unknown-command errors
 * go to standard error with exit code 2.
 */
using BRITEVEX.AdminPasarelas;
using BRITEVEX.AdminPasarelas.Helpers;
using BRITEVEX.AdminPasarelas.IoC;
using BRITEVEX.AdminPasarelas.Model;
using BRITEVEX.AdminPasarelas.Proveedores;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;

namespace Ejemplo
{
    /// <summary>
    /// Hace la parte de la aplicacion web que llama a la libreria, para correr cada trabajo a mano.
    /// El proceso termina cuando terminan los hilos de confirmacion y consulta de la libreria.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Uso: Ejemplo.exe pay <pago.json> | response <idRecaudo> [<xml>] | voucher <idRecaudo> | confirm <idRecaudo> | notify <idRecaudo> <xml de Kushki | Llave=Valor ...>");
                return 2;
            }
            // Registration has to come before the switch, because every branch resolves its
            // gateway through Helper.CreateInstance.
            AdminIOCServices.Register();

            switch (args[0])
            {
                case "pay":
                    PaymentDataModel pago = JsonConvert.DeserializeObject<PaymentDataModel>(File.ReadAllText(args[1]));
                    // The gateway is chosen from the deserialized TypePaymentMethod and
                    // PaymentMethod, not from a collection id.
                    PaymentRequest solicitud = Helper.CreateInstance(pago.TypePaymentMethod, pago.PaymentMethod).PaymentProcess(pago);
                    Imprimir(new { pago.IdRecaudo, PaymentRequest = solicitud });
                    break;
                case "response":
                    // With a third argument, that file's text is passed as the gateway response;
                    // otherwise the collection id itself is passed.
                    Imprimir(Helper.CreateInstance(args[1]).PaymentProcessResponse(args.Length > 2 ? File.ReadAllText(args[2]) : args[1]));
                    break;
                case "voucher":
                    Console.WriteLine(Helper.CreateInstance(args[1]).GetResultProcess(args[1]));
                    break;
                case "confirm":
                    Imprimir(Helper.CreateInstance(args[1]).PaymentProcessConfirm(args[1]));
                    break;
                case "notify":
                    IPaymentGateway pasarela = Helper.CreateInstance(args[1]);
                    // A Kushki notification is read from a file as one text; any other gateway
                    // takes the ACH path with key-value arguments.
                    if (pasarela is KushkiPayment)
                    {
                        ((KushkiPayment)pasarela).GetPaymentProcessConfirm(File.ReadAllText(args[2]));
                    }
                    else
                    {
                        ((ACHPayment)pasarela).GetPaymentProcessConfirm(args.Skip(2).Select(a => a.Split(new[] { '=' }, 2)).ToDictionary(a => a[0], a => a[1]));
                    }
                    Console.WriteLine("Notificacion de " + args[1] + " recibida; se envia la confirmacion al comercio");
                    break;
                default:
                    Console.Error.WriteLine("Comando desconocido: " + args[0]);
                    return 2;
            }
            // Every known command reaches this line, so it exits with code 0.
            return 0;
        }

        private static void Imprimir(object objeto)
        {
            Console.WriteLine(JsonConvert.SerializeObject(objeto, Formatting.Indented));
        }
    }
}
