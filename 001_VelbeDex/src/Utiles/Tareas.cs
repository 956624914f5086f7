using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;

namespace VelbeDex.Utiles
{
    /// <summary>
    /// Small jobs shared by the pages: the internet check, the cellphone and e-mail update of
    /// the personal data page, and the incident type's name.
    /// </summary>
    public class Tareas
    {
        public static Glb_AdOrganiCRUD v_Glb_Adorganicrud;

        /// <summary>
        /// OData envelope of Cnd_MonitorTrx rows.
        /// </summary>
        public class ODataCnd_MonitorTrx
        {
            public List<Cnd_MonitorTrx> value { get; set; }
        }

        public bool internetActive()
        {
            return Connectivity.Current.NetworkAccess == NetworkAccess.Internet;
        }

        /// <summary>
        /// Writes the user's cellphone and address (and e-mail when incluirEmail) into the monitor
        /// row clave. Returns 0 when the server took it, 1 otherwise.
        /// </summary>
        public async Task<int> ActualizarCelular(int clave, string server, bool incluirEmail)
        {
            try
            {
                var client = new HttpClient { BaseAddress = new Uri(Variables.rutaServidor + "RestApi/oData/") };
                string json = await client.GetStringAsync("Cnd_MonitorTrxOData?$filter=Clave eq " + clave);
                var fila = JsonConvert.DeserializeObject<ODataCnd_MonitorTrx>(json).value.FirstOrDefault();
                if (fila == null)
                    return 1;
                fila.Celular = VelbeDex.Variables.g_celular;
                fila.Direccion = VelbeDex.Variables.g_direccion;
                if (incluirEmail)
                    fila.Email = VelbeDex.Variables.g_email;
                var contenido = new StringContent(JsonConvert.SerializeObject(fila), Encoding.UTF8, "application/json");
                var respuesta = await client.PutAsync(Variables.rutaServidor + "RestApi/Api/Cnd_MonitorTrx/" + clave, contenido);
                return respuesta.IsSuccessStatusCode ? 0 : 1;
            }
            catch (Exception)
            {
                return 1;
            }
        }

        /// <summary>
        /// Records the new cellphone and address (and e-mail when incluirEmail) of contact idcont
        /// on the data server as a monitor row. Returns 0 when the server took it, 1 otherwise.
        /// </summary>
        public async Task<int> ActualizarCelularServDatos(string celular, string idcont, bool incluirEmail)
        {
            try
            {
                var fila = new Cnd_MonitorTrx
                {
                    IdCont = int.Parse(idcont),
                    IdCondo = VelbeDex.Variables.g_condo,
                    Fecha = DateTime.Now,
                    Descripcion = "ActualizarCelular",
                    Celular = celular,
                    Direccion = VelbeDex.Variables.g_direccion,
                    Email = incluirEmail ? VelbeDex.Variables.g_email : ""
                };
                var client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                var contenido = new StringContent(JsonConvert.SerializeObject(fila), Encoding.UTF8, "application/json");
                var respuesta = await client.PostAsync(Variables.rutaServidor + "RestApi/Api/Cnd_MonitorTrx", contenido);
                return respuesta.IsSuccessStatusCode ? 0 : 1;
            }
            catch (Exception)
            {
                return 1;
            }
        }

        /// <summary>
        /// Name of the incident type Variables.r_idTipo, from the local type table.
        /// </summary>
        public string VerificarTipoIncidencia()
        {
            var tipo = new Cnd_TipoIncidenciasDB().GetCnd_NombreTipoIncidencias(VelbeDex.Variables.r_idTipo);
            return tipo == null ? "" : tipo.Descrip_Tipo;
        }
    }
}
