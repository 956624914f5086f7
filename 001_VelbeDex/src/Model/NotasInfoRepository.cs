using System.Collections.ObjectModel;
using System.Net.Http.Headers;
using Newtonsoft.Json;

namespace VelbeDex.Model
{
    /// <summary>
    /// Reads the partial grades of one group (semester, group and subject) from the backend.
    /// </summary>
    public class NotasInfoRepository
    {
        public class ODataNotasInfo
        {
            [JsonProperty("odata.metadata")]
            public string Metadata { get; set; }
            public List<NotasInfo> value { get; set; }
        }

        /// <summary>
        /// Blocks until the rows have arrived, since its caller fills its collection in a
        /// constructor. Every student of the group gets a row; a value not set yet (null) matches
        /// no row.
        /// </summary>
        public ObservableCollection<NotasInfo> xGenerateOrders(string sem_codigo, string grp_grupo, string mat_codigo)
        {
            Task<ObservableCollection<NotasInfo>> task = Task.Run(() => CargarNotasGrupo(sem_codigo, grp_grupo, mat_codigo));
            task.Wait();
            return task.Result;
        }

        async Task<ObservableCollection<NotasInfo>> CargarNotasGrupo(string sem_codigo, string grp_grupo, string mat_codigo)
        {
            string url = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri(url);
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            string Apiurl = "vt_alumnos_parcialesOData?$filter=sem_codigo eq '" + Literal(sem_codigo) + "' and grp_grupo eq '" + Literal(grp_grupo)
                + "' and mat_codigo eq '" + Literal(mat_codigo) + "'";
            HttpResponseMessage response = await client.GetAsync(Apiurl);
            string json = await response.Content.ReadAsStringAsync();

            ODataNotasInfo m_json = JsonConvert.DeserializeObject<ODataNotasInfo>(json);
            return new ObservableCollection<NotasInfo>(m_json.value);
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside the OData string literal, then
        /// URL-escapes it.
        /// </summary>
        static string Literal(string valor)
        {
            return Uri.EscapeDataString((valor ?? "").Replace("'", "''"));
        }
    }
}
