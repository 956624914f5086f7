/*
 * Plain data shapes for QR-code payment replies, one class per reply layout, plus a name,
 * parameter and value holder and a record pairing a bank name with a date. Each class has only
 * public get/set properties, with no attributes or logic, so a serializer must match these
 * property names. QrManager holds no state.
 */
using System.Net.Http;
using Microsoft.Maui.Controls;
using Syncfusion.Maui.Core;
using VelbeDex.Helpers;
using System.Xml.Serialization;
using Newtonsoft.Json;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging.Messages;
using CommunityToolkit.Mvvm.Messaging;
using System.Net.NetworkInformation;
using System.Dynamic;
using Application = Microsoft.Maui.Controls.Application;
using System.Net.Http.Headers;
using Syncfusion.Maui.Inputs;
using CommunityToolkit.Mvvm.Input;
using System.Net.Http.Json;

namespace VelbeDex.Views.Pagos
{
    public class Collector
    {
        public string Name { get; set; }
        public string Parameter { get; set; }
        /// <summary>
        /// Typed as object, so it can hold any value, including null.
        /// </summary>
        public object Value { get; set; }     
    }

    public class UltimoBancoGenerador
    {
        public int id { get; set; }
        public string banco { get; set; }
        /// <summary>
        /// Kept as a string, so no date format is parsed or checked here.
        /// </summary>
        public string fecha { get; set; }
    }

    public class QrResponseBCP
    {
        public string State { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// This layout nests its payload under Data, while QrResponseBNB keeps Qr at the top level.
        /// </summary>
        public QrResponse Data {get; set; } 
    }

    public class QrResponseBNB 
    {
        public string Id { get; set; }

        public string Qr { get; set; }

        /// <summary>
        /// Success is a string rather than a bool, so callers must compare it as text.
        /// </summary>
        public string Success { get; set; }

        public string Message { get; set; }
    }

    public class QrResponse
    {
        public string Id { get; set; }

        public string QrImage { get; set; }

        public string ExpirationDate { get; set; }
    }

    public class QrResponseBMSC
    {
        public string codigo { get; set; }

        public string mensaje { get; set; }


        /// <summary>
        /// The property shares its type's name, which C# allows.
        /// </summary>
        public objeto objeto { get; set; } 

    }

    /// <summary>
    /// The BMSC reply's payload: the code's identifier, its image (base64 PNG) and its expiry.
    /// </summary>
    public class objeto
    {
        public string idQr { get; set; }

        public string imagenQr { get; set; }

        public string fechaVencimiento { get; set; }
    }

    public class QrResponseBANECO
    {
        public string qrId { get; set; }

        public string qrImage { get; set; }

        public string responseCode { get; set; }

        public string message { get; set; }
    }



    public class QrManager
    {
        public QrManager()
        {
        }
    }
}
