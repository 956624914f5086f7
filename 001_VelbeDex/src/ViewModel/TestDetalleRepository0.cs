/*
 * Builds the list of teachers in one semester who have no completed record for a chosen survey
 * type. The constructor runs the load on a thread-pool task. The load first fetches every
 * teacher-and-supervisor row from one OData service and keeps only those for the requested
 * semester. It then fetches that survey type's completed records for the semester from a second
 * service. Each teacher with no matching record becomes a DetalleCB0 row in the inherited
 * Detallecb0 collection.
 */
using VelbeDex.Datos.Tablas;
using VelbeDex.ModelViews;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using Microsoft.Maui.ApplicationModel.Communication;
using System.Dynamic;


namespace VelbeDex.ViewModel
{
    public class TestDetalleRepository0 : DetalleRepository0
    {
        const int orderCount = 100;

        readonly Random random;
        public TestDetalleRepository0(string tipo, string semestre)
        {
            // Loading starts from the constructor, so rows are added to Detallecb0 without any
            // further call from the caller.
            PreCarga(tipo, semestre);
        }

        async void PreCarga(string xtipo, string xsemestre)
        {
            // The load runs inside Task.Run, and Wait blocks the constructor until that delegate
            // returns.
            var t = Task.Run(() =>
            {
                CargaDesdePrincipalEncuestas(xtipo, xsemestre);
            });

            t.Wait();
        }

        async void CargaDesdePrincipalEncuestas(string _xTipoDeEncuesta, string _semestre)
        {


            // Teacher rows come from the main server's OData path. The survey records come from
            // the separate Variables.IPOdata address used further down.
            string StringServer = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
            System.Net.Http.HttpClient returnInvDocTotal = new System.Net.Http.HttpClient();
            returnInvDocTotal.BaseAddress = new Uri(StringServer);
            returnInvDocTotal.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

            string URL = "";

            // The rows are ordered by teacher name on the server, and the loops below keep that
            // order. So the rows in Detallecb0 appear in ascending order of name.
            URL = "vt_docentes_jefes_semestreOData?$orderby=docente asc";

            HttpResponseMessage response;
            // A network error, a cancelled or timed-out request, or a non-success status ends the
            // load quietly, with no rows added.
            try
            {
                response = await returnInvDocTotal.GetAsync(URL);
            }
            catch (HttpRequestException)
            {
                return;
            }
            catch (TaskCanceledException)
            {
                return;
            }
            if (!response.IsSuccessStatusCode)
            {
                return;
            }
            // Result blocks this thread until the whole body has been read as a string.
            var jsonDocentes = response.Content.ReadAsStringAsync().Result;


            // An empty body skips the rest, so Detallecb0 stays unchanged.
            if (jsonDocentes != "")
            {
                ODataEncuestasAlDocenteTodosLosDocentes docentes = JsonConvert.DeserializeObject<ODataEncuestasAlDocenteTodosLosDocentes>(jsonDocentes);
                // The semester filter runs on the client with an exact string comparison, so every
                // teacher checked below has sem_codigo equal to _semestre.
                docentes.value = docentes.value.Where(d => d.sem_codigo == _semestre).ToList();
                // CantidadServerHD is the count after filtering, and the outer loops below run
                // over exactly these teachers.
                int CantidadServerHD = docentes.value.Count();


                string IpOdata = Variables.IPOdata;
                System.Net.Http.HttpClient returnInv = new System.Net.Http.HttpClient();
                returnInv.BaseAddress = new Uri(IpOdata);
                returnInv.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                string url = "";
                // A null semester becomes an empty string. Each single quote is doubled so the
                // value stays inside the quoted OData string literal; for example, O'X becomes
                // O''X.
                string semestreFiltro = (_semestre ?? "").Replace("'", "''");
                // The survey type picks the entity set to query, each filtered on the server to
                // the same semester. An unrecognised type leaves url empty.
                switch (_xTipoDeEncuesta)
                {
                    case "Investigación":
                        url = "InvestigacionsOData?$filter=sem_codigo eq '" + semestreFiltro + "'";
                        break;
                    case "Uso de Plataforma":
                        url = "UsoPlataformasOData?$filter=sem_codigo eq '" + semestreFiltro + "'";
                        break;
                    case "Asiste Capacitaciones":
                        url = "AsisteCapacitacionesOData?$filter=sem_codigo eq '" + semestreFiltro + "'";
                        break;
                    case "Entrega de Notas":
                        url = "EntregaNotasOData?$filter=sem_codigo eq '" + semestreFiltro + "'";
                        break;
                    default:

                        break;
                }


                var response2 = await returnInv.GetAsync(url);
                var jsonInvestigacion = response2.Content.ReadAsStringAsync().Result;

                int CantidadServer;

                // Each case parses the body into its own wrapper type and then keeps the teachers
                // that have no completed record.
                switch (_xTipoDeEncuesta)
                {
                    case "Investigación":
                        ODataMisEncuestasInvestigacionRealizadas realizadasInvestigacion = JsonConvert.DeserializeObject<ODataMisEncuestasInvestigacionRealizadas>(jsonInvestigacion);
                        CantidadServer = realizadasInvestigacion.value.Count();
                        // For each teacher, the records are scanned until one matches on semester
                        // and on teacher id. A match sets flag to false and breaks, so after the
                        // scan flag is false only when a match exists. The teacher's id is a
                        // string that int.Parse turns into a number, and a non-numeric id throws
                        // FormatException. For example, teacher "57" with a record of agd_docente
                        // 57 in the same semester is left out.
                        for (int i = 0; i < CantidadServerHD; i++)
                        {
                            bool flag = true;
                            // When no records came back, every teacher in the semester is added.
                            if(realizadasInvestigacion.value.Count() > 0)
                            { 
                                for (int g = 0; g < CantidadServer; g++)
                                {
                                    if (realizadasInvestigacion.value[g].sem_codigo == docentes.value[i].sem_codigo && realizadasInvestigacion.value[g].agd_docente == int.Parse(docentes.value[i].agd_docente))
                                    {
                                        flag = false;
                                        break;
                                    }
                                    else
                                    {
                                        flag = true;
                                    }
                                }
                            }
                            else
                            {
                                flag = true;
                            }
                            // Only teachers with no matching record reach this point and get a
                            // row.
                            if (flag == true)
                            {
                                Detallecb0.Add(GenerateLinea(docentes.value[i].agd_jefe, docentes.value[i].agd_docente, docentes.value[i].sem_codigo, docentes.value[i].docente));
                            }
                        }
                        break;
                    case "Uso de Plataforma":
                        // Same matching as the Investigación case, using the platform-use records.
                        ODataMisEncuestasUsoDePlataformaRealizadas realizadasUsoPlataforma = JsonConvert.DeserializeObject<ODataMisEncuestasUsoDePlataformaRealizadas>(jsonInvestigacion);
                        CantidadServer = realizadasUsoPlataforma.value.Count();
                        for (int i = 0; i < CantidadServerHD; i++)
                        {
                            bool flag = true;
                            if (realizadasUsoPlataforma.value.Count() > 0)
                            {
                                for (int g = 0; g < CantidadServer; g++)
                                {
                                    if (realizadasUsoPlataforma.value[g].sem_codigo == docentes.value[i].sem_codigo && realizadasUsoPlataforma.value[g].agd_docente == int.Parse(docentes.value[i].agd_docente))
                                    {
                                        flag = false;
                                        break;
                                    }
                                    else
                                    {
                                        flag = true;
                                    }
                                }
                            }
                            else
                            {
                                flag = true;
                            }
                            if (flag == true)
                            {
                                Detallecb0.Add(GenerateLinea(docentes.value[i].agd_jefe, docentes.value[i].agd_docente, docentes.value[i].sem_codigo, docentes.value[i].docente));
                            }
                        }
                        break;
                    case "Asiste Capacitaciones":
                        // Same matching as the Investigación case, using the training-attendance
                        // records.
                        ODataMisEncuestasAsisteCapacitacionesRealizadas realizadasCapacitaciones = JsonConvert.DeserializeObject<ODataMisEncuestasAsisteCapacitacionesRealizadas>(jsonInvestigacion);
                        CantidadServer = realizadasCapacitaciones.value.Count();
                        for (int i = 0; i < CantidadServerHD; i++)
                        {
                            bool flag = true;
                            if (realizadasCapacitaciones.value.Count() > 0)
                            {
                                for (int g = 0; g < CantidadServer; g++)
                                {
                                    if (realizadasCapacitaciones.value[g].sem_codigo == docentes.value[i].sem_codigo && realizadasCapacitaciones.value[g].agd_docente == int.Parse(docentes.value[i].agd_docente))
                                    {
                                        flag = false;
                                        break;
                                    }
                                    else
                                    {
                                        flag = true;
                                    }
                                }
                            }
                            else
                            {
                                flag = true;
                            }
                            if (flag == true)
                            {
                                Detallecb0.Add(GenerateLinea(docentes.value[i].agd_jefe, docentes.value[i].agd_docente, docentes.value[i].sem_codigo, docentes.value[i].docente));
                            }
                        }
                        break;
                    case "Entrega de Notas":
                        // Same matching again, using the grade-submission records.
                        ODataMisEncuestasEntregaDeNotasRealizadas realizadasEntregaNotas = JsonConvert.DeserializeObject<ODataMisEncuestasEntregaDeNotasRealizadas>(jsonInvestigacion);
                        CantidadServer = realizadasEntregaNotas.value.Count();
                        for (int i = 0; i < CantidadServerHD; i++)
                        {
                            bool flag = true;
                            if (realizadasEntregaNotas.value.Count() > 0)
                            {
                                for (int g = 0; g < CantidadServer; g++)
                                {
                                    // This case compares _semestre with the teacher's semester
                                    // instead of the record's. After the filter above that part
                                    // always holds, so only the teacher id decides a match. The
                                    // records were already limited to the semester by the server
                                    // query.
                                    if (_semestre == docentes.value[i].sem_codigo && realizadasEntregaNotas.value[g].agd_docente == int.Parse(docentes.value[i].agd_docente))
                                    {
                                        flag = false;
                                        break;
                                    }
                                    else
                                    {
                                        flag = true;
                                    }
                                }
                            }
                            else
                            {
                                flag = true;
                            }
                            if (flag == true)
                            {
                                Detallecb0.Add(GenerateLinea(docentes.value[i].agd_jefe, docentes.value[i].agd_docente, docentes.value[i].sem_codigo, docentes.value[i].docente));
                            }
                        }
                        break;
                    default:
                        break;
                }

            }


        }

        /// <summary>
        /// Maps a teacher row to DetalleCB0 in the constructor's order: semester, teacher id, an
        /// empty string, teacher name, an empty string, supervisor. The two empty positions are
        /// filled with empty strings, not null.
        /// </summary>
        private DetalleCB0 GenerateLinea(string agd_jefe, string agd_docente, string sem_codigo, string docente)
        {
            var c = new DetalleCB0();
            return new DetalleCB0(sem_codigo, agd_docente,"", docente, "", agd_jefe);
        }


        /// <summary>
        /// The wrapper classes match the OData JSON envelope: a value array holding the rows, plus
        /// odata.metadata. That name contains a dot, so it must be mapped explicitly with
        /// JsonProperty.
        /// </summary>
        public class ODataEncuestasAlDocenteTodosLosDocentes
        {
            [JsonProperty("odata.metadata")]
            public string Metadata { get; set; }
            public List<vt_docentes_jefes_semestre> value { get; set; }
        }

        public class ODataMisEncuestasInvestigacionRealizadas
        {
            [JsonProperty("odata.metadata")]
            public string Metadata { get; set; }
            public List<Investigacion> value { get; set; }
        }

        public class ODataMisEncuestasAsisteCapacitacionesRealizadas
        {
            [JsonProperty("odata.metadata")]
            public string Metadata { get; set; }
            public List<clsAsisteCapacitaciones> value { get; set; }
        }

        public class ODataMisEncuestasUsoDePlataformaRealizadas
        {
            [JsonProperty("odata.metadata")]
            public string Metadata { get; set; }
            public List<UsoPlataforma> value { get; set; }
        }

        public class ODataMisEncuestasEntregaDeNotasRealizadas
        {
            [JsonProperty("odata.metadata")]
            public string Metadata { get; set; }
            public List<clsEntregaNotas> value { get; set; }
        }
    }
}
