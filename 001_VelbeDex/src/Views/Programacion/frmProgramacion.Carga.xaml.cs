/*
 * Loads a student's course offer for one semester from an OData endpoint into the grid list
 * oferta, and keeps a second list, elg, of the rows the student has already taken. elg drives the
 * confirmed and unconfirmed badges. CargarProgramacion fills both lists and stops at the first row
 * whose flags match the semester parameters; for the blocking cases it shows a message and leaves
 * the page. Tag links the two lists by writing a mark into the matching oferta row's mat_anclada,
 * and tapping a grid row removes its elg entry, clears that mark and lowers SinConfirmar. The
 * counting and lookup helpers read only elg and the shared fields, and nothing here clears oferta
 * or elg before a load. A local SQLite work table is also prepared.
 */
using Newtonsoft.Json;
using SQLite;
using Syncfusion.Maui.DataGrid;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace VelbeDex.Views.Programacion;

public partial class frmProgramacion : ContentPage
{
    #region
    /// <summary>
    /// Creates the local ProgramacionTmp table in the database at Variables.g_pathMaster and then
    /// loads the subject list through Cnd_DocumentosCRUD.
    /// </summary>
    public void crearTablaProgramacion()
    {
        try
        {
            // IF NOT EXISTS makes repeated calls harmless. An existing table keeps its old columns
            // even if this column list changes.
            var tbl = "CREATE TABLE IF NOT EXISTS ProgramacionTmp (row_ int, mdu_codigo text, mat_codigo text, columna1 text, tur_descripcion text, grp_grupo text," +
                            "grp_topeinscritos int, grp_nroinscritos int, estado text,mat_equivalente text, matdes_condicional text, cod_equivalente text," +
                            "tipo text, alm_registro text, nombres text,turno_alumno text, crr_descripcion text, mdl_codigo text," +
                            "tur_horario text, pns_codigo text, crr_codigo text," +
                            "mat_anclada text, mat_condicional text, aul_codigo text," +
                            "mdu_fchInicio text, mdu_fchFinal text, bimodular text," +
                            "caracteristica text, electiva int,cant_elec int, sem_codigo text, inscrito text," +
                            "reingresante text, mat_pen int, bloqueado text," +
                            "deuda text, mat_descripcion text, bloque text, mat_requisito text )";
            // The true argument makes sqlite-net store DateTime values as ticks.
            var sqlcon = new SQLiteConnection(Variables.g_pathMaster, true);
            sqlcon.Execute(tbl);
        }
        catch (Exception ex)
        {
            // Errors are kept only in a local variable, so a failed CREATE goes unreported.
            var msj = ex.Message;
        }
        // Runs after the try/catch, so subjects are requested even when the table could not be
        // created.
        Cnd_DocumentosCRUD repcbc = new Cnd_DocumentosCRUD();
        repcbc.Get_Materias();

    }
    /// <summary>
    /// Appends the server rows to oferta and the taken ones to elg, sets the badges and binds the
    /// grid. The carrera argument is not read, and the method returns 1 whether it succeeds or
    /// fails.
    /// </summary>
    public async Task<int> CargarProgramacion(string carrera = "")
    {
        try
        {
            string metodo = "carteleraOData";
            string URLOData = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";
            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri(URLOData);
            client.Timeout = TimeSpan.FromSeconds(20);
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // The student code is zero-padded to 10 characters, for example "12345" becomes
            // "0000012345". Single quotes are doubled as OData string literals require, then the
            // value is URL-escaped.
            string registro = Uri.EscapeDataString(Variables.g_alm_registro.PadLeft(10, '0').Replace("'", "''"));
            // A null _semestre becomes an empty filter value rather than an exception.
            string semestre = Uri.EscapeDataString((_semestre ?? "").Replace("'", "''"));
            // Ordering by mdu_codigo keeps the rows grouped by module, and Row_ later records this
            // order as the row index.
            string odataQuery = metodo.Trim() + "?$filter=alm_registro eq '" + registro + "' and sem_codigo eq '" + semestre + "'&$orderby=mdu_codigo asc";
            HttpResponseMessage response = await client.GetAsync(odataQuery);
            // Blocks on .Result after the awaited GET. The status code is not checked, so an error
            // body goes to the deserializer.
            string json = response.Content.ReadAsStringAsync().Result;
            // Only an exactly empty body skips loading. Deserializing JSON that does not fit the
            // expected shape throws and lands in the catch.
            if (json != "")
            {
                de = JsonConvert.DeserializeObject<ODataAlumnosCartelera>(json);
                int ctre = de.value.Count();
                // deudap is never set in this method, so its message below cannot appear from
                // here.
                bool derivados = false, inscrito = false, reingrprint = false, deudap=false;
                // matYaConfirmada counts both confirmed and unconfirmed rows.
                matYaConfirmada = 0;
                for (int i=0; i< ctre; i++)
                {
                    // These four checks run in order before the row is stored, and each one breaks
                    // out of the whole loop. Rows already processed stay in oferta, later rows are
                    // never added, and at most one flag ends up true.
                    if (de.value[i].programadoApp == Variables.paramSemestre.programadoapp)
                    {
                        yaProgramadoApp = true;
                        break;
                    }
                    if (de.value[i].deriva == Variables.paramSemestre.deriva.ToString())
                    {
                        derivados = true;
                        break;
                    }
                    if (de.value[i].inscrito == Variables.paramSemestre.inscrito.ToString())
                    {
                        inscrito = true;
                        break;
                    }
                    if (de.value[i].reingresante == Variables.paramSemestre.reingresante.ToString())
                    {
                        reingrprint = true;
                        break;
                    }
                    // Null text fields are normalised so the string comparisons below cannot
                    // throw.
                    if (de.value[i].mat_anclada == null)
                    {
                        de.value[i].mat_anclada = "";
                    }
                    if (de.value[i].bimodular == null)
                    {
                        de.value[i].bimodular = "";
                    }
                    // Server value "2" becomes the "(Bi)" label and anything else becomes empty. A
                    // true bloque then overrides both with "(E)", so a block row never counts
                    // double.
                    if (de.value[i].bimodular.ToUpper().Trim() == "2")
                    {
                        de.value[i].bimodular = "(Bi)";
                    }
                    else
                    {
                        de.value[i].bimodular = "";
                    }
                    if(de.value[i].bloque)
                    {
                        de.value[i].bimodular = "(E)";
                    }
                    // grp_topeinscritos is stored as remaining seats, not the cap: a cap of 40
                    // with 35 enrolled shows 5.
                    oferta.Add(new fa_Cartelera()
                    {
                        mdu_codigo = de.value[i].mdu_codigo,
                        mdl_codigo = de.value[i].mdl_codigo,
                        Row_ = i,
                        sem_codigo = de.value[i].sem_codigo,
                        alm_registro = de.value[i].alm_registro,
                        mat_codigo = de.value[i].mat_codigo,
                        columna1 = de.value[i].columna1.Trim(),
                        Bimodular = de.value[i].bimodular,
                        grp_grupo = de.value[i].grp_grupo,
                        tur_descripcion = de.value[i].tur_descripcion,
                        tur_horario = de.value[i].tur_horario,
                        grp_topeinscritos = de.value[i].grp_topeinscritos - de.value[i].grp_nroinscritos,
                        grp_nroinscritos = de.value[i].grp_nroinscritos,
                        mdu_fchInicio = de.value[i].mdu_fchinicio,
                        electiva = de.value[i].electiva,
                        cant_elec = de.value[i].cant_elec,
                        bloque=de.value[i].bloque,
                        estado=de.value[i].estado,
                        mat_equivalente=de.value[i].mat_equivalente,
                        cod_equivalente=de.value[i].cod_equivalente,
                        mdu_fchFinal=de.value[i].mdu_fchfinal
                    });
                    // State is compared trimmed and uppercased against _confirmada. A match copies
                    // the row into elg with the "X" mark.
                    if (de.value[i].estado.Trim().ToUpper() == _confirmada)
                    {
                        yaConfirmada = true;
                        elg.Add(new fa_CarteleraBIS()
                        {
                            mdu_codigo = de.value[i].mdu_codigo,
                            Row_ = i,
                            alm_registro = de.value[i].alm_registro,
                            mat_codigo = de.value[i].mat_codigo,
                            columna1 = de.value[i].columna1,
                            sem_codigo = de.value[i].sem_codigo,
                            grp_grupo = de.value[i].grp_grupo,
                            Bimodular = de.value[i].bimodular,
                            tur_descripcion = de.value[i].tur_descripcion,
                            tur_horario = de.value[i].tur_horario,
                            grp_topeinscritos = de.value[i].grp_topeinscritos - de.value[i].grp_nroinscritos,
                            grp_nroinscritos = de.value[i].grp_nroinscritos,
                            electiva = de.value[i].electiva,
                            mat_anclada = "X",
                            estado = de.value[i].estado,
                            cant_elec = de.value[i].cant_elec,
                            mdu_fchInicio = de.value[i].mdu_fchinicio.ToString(),
                            mdu_fchFinal = de.value[i].mdu_fchfinal.ToString()
                        });
                        // Tag is called with the "X" mark, so the grid row's mat_anclada matches
                        // the "X" stored in the elg copy.
                        Tag(de.value[i].sem_codigo, de.value[i].mdu_codigo, de.value[i].mat_codigo, de.value[i].grp_grupo, de.value[i].tur_horario, de.value[i].mdl_codigo, "X");
                        matYaConfirmada++;
                        // The first taken row of either state resets the confirmed badge to "0"
                        // before anything is added, clearing any text left from before.
                        if(matYaConfirmada==1)
                        {
                            bgConfirmadas.Text = "0";
                        }
                        // A "(Bi)" row adds 2 and any other row adds 1. A confirmed "(Bi)" row
                        // seen first leaves the badge at "2".
                        int bi = 1;
                        if (de.value[i].bimodular == "(Bi)")
                        {
                            bi = 2;
                        }
                        bgConfirmadas.Text = (int.Parse(bgConfirmadas.Text) + bi).ToString();
                    }
                    // Unconfirmed rows are handled like confirmed ones, but they add to the
                    // SinConfirmar field rather than to the confirmed badge text.
                    if (de.value[i].estado.Trim().ToUpper() == _sinconfirmar)
                    {
                        yaConfirmada = true;
                        elg.Add(new fa_CarteleraBIS()
                        {
                            mdu_codigo = de.value[i].mdu_codigo,
                            Row_ = i,
                            alm_registro = de.value[i].alm_registro,
                            mat_codigo = de.value[i].mat_codigo,
                            columna1 = de.value[i].columna1,
                            sem_codigo = de.value[i].sem_codigo,
                            grp_grupo = de.value[i].grp_grupo,
                            Bimodular = de.value[i].bimodular,
                            tur_descripcion = de.value[i].tur_descripcion,
                            tur_horario = de.value[i].tur_horario,
                            grp_topeinscritos = de.value[i].grp_topeinscritos - de.value[i].grp_nroinscritos,
                            grp_nroinscritos = de.value[i].grp_nroinscritos,
                            mat_anclada = "X",
                            electiva = de.value[i].electiva,
                            estado = de.value[i].estado,
                            cant_elec = de.value[i].cant_elec,
                            mdu_fchInicio = de.value[i].mdu_fchinicio.ToString(),
                            mdu_fchFinal = de.value[i].mdu_fchfinal.ToString()
                        });
                        Tag(de.value[i].sem_codigo, de.value[i].mdu_codigo, de.value[i].mat_codigo, de.value[i].grp_grupo, de.value[i].tur_horario, de.value[i].mdl_codigo, "X");
                        matYaConfirmada++;
                        if (matYaConfirmada == 1)
                        {
                            bgConfirmadas.Text = "0";
                        }
                        int bi = 1;
                        if (de.value[i].bimodular == "(Bi)")
                        {
                            bi = 2;
                        }
                        SinConfirmar += bi;
                        bgSinConfirmar.Text = SinConfirmar.ToString();
                    }
                }

                // Mensaje is not awaited, so Salir runs while the alert is still open.
                if (derivados)
                {
                    Mensaje("Tiene una derivación pendiente. No puede programar materias");
                    Salir();
                }
                if (inscrito)
                {
                    Mensaje("Ya tiene programada materias en el semestre. No puede programar materias");
                    Salir();
                }
                if (reingrprint)
                {
                    Mensaje("Usted es Reingresante. Favor dirigirse a SAE para una mejor atención.");
                    Salir();
                }
                if (deudap)
                {
                    Mensaje("No puede generar un nuevo plan de pagos por esta vía, tiene cuotas pendientes de pago del Plan Anterior. Favor consultar por la Fanpage, Call Center ó dirigirse a SAE");
                    Salir();
                }
                // The grid is bound even when one of the flags above has led to Salir.
                sfGrid.AutoGenerateColumnsMode = AutoGenerateColumnsMode.None;
                sfGrid.ItemsSource = oferta;
                sfGrid.Refresh();
            }
        }
        catch (Exception ex)
        {
            var msj = ex.Message;
        }
        // The same value comes back on success, on an empty body and after a swallowed exception,
        // so callers cannot tell these cases apart.
        return 1;
    }
    #endregion
    /// <summary>
    /// Returns true when elg already has a subject in the same module and shift description. For
    /// module 2 and above it also returns true when the previous module holds a "(Bi)" subject at
    /// the same timetable.
    /// </summary>
    private bool VModuloyHorario(string modulo, string horario, string turdescripcion)
    {
        bool any = false;
        for (int i = 0; i < elg.Count; i++)
        {
            if (elg.ElementAt(i).mdu_codigo == modulo && elg.ElementAt(i).tur_descripcion.Trim() == turdescripcion.Trim())
            {
                any = true;
                break;
            }
        }
        // int.Parse throws if the module code is not numeric, and that exception propagates to the
        // caller.
        int mod = int.Parse(modulo);
        // Module 1 is excluded from the look-back, so module 0 is never checked as a previous
        // module.
        if (mod > 1)//ya no mod1
        {
            mod--;
            modulo = mod.ToString();
            for (int i1 = 0; i1 < elg.Count; i1++)
            {
                // Example: a request for module "3" with timetable H matches a "(Bi)" entry in
                // module "2" with timetable H. BimodularModAnterior is only ever set to true here,
                // never reset.
                if (elg.ElementAt(i1).mdu_codigo == modulo && elg.ElementAt(i1).tur_horario == horario && elg.ElementAt(i1).Bimodular == "(Bi)")
                {
                    BimodularModAnterior = true;
                    any = true;
                    break;
                }
            }
        }
        return any;
    }
    /// <summary>
    /// Looks for an elg entry with the same module, group and subject code. If one is found it is
    /// removed from elg as a side effect and the method returns true; only the first match is
    /// removed.
    /// </summary>
    private bool YaProgramada(string modulo, string grupo, string cod_mat)
    {
        bool any = false;
        for (int ya = 0; ya < elg.Count; ya++)
        {
            if (elg.ElementAt(ya).mdu_codigo == modulo && elg.ElementAt(ya).grp_grupo == grupo && elg.ElementAt(ya).mat_codigo == cod_mat)
            {
                any = true;
                elg.RemoveAt(ya);
                break;
            }
        }
        return any;
    }

    #region conteo
    /// <summary>
    /// Recomputes the per-module counters for modules "0" to "6" and sets TotalMaterias to a
    /// weighted total in which each "(Bi)" subject counts as two.
    /// </summary>
    public void ContarMateriasxModulo()
    {
        m0Nor = 0;
        m0Bim = 0;
        m1Nor = 0;
        m1Bim = 0;
        m2Nor = 0;
        m2Bim = 0;
        m3Nor = 0;
        m3Bim = 0;
        m4Nor = 0;
        m4Bim = 0;
        m5Nor = 0;
        m5Bim = 0;
        m6Nor = 0;
        m6Bim = 0;
        // This value is overwritten by the weighted sum at the end.
        TotalMaterias = elg.Count;
        int sum = 0;
        for (int i = 0; i < elg.Count; i++)
        {
            // A null label is normalised so ToUpper cannot throw.
            if (elg.ElementAt(i).Bimodular == null)
            {
                elg.ElementAt(i).Bimodular = "";
            }
            // The label is compared uppercased, so "(Bi)" and "(BI)" count alike. "(E)" and empty
            // labels count as normal.
            if (elg.ElementAt(i).mdu_codigo == "0")
            {
                if (elg.ElementAt(i).Bimodular.ToUpper() == "(BI)")
                {
                    m0Bim++;
                }
                else
                {
                    m0Nor++;
                }
            }
            if (elg.ElementAt(i).mdu_codigo == "1")
            {
                if (elg.ElementAt(i).Bimodular.ToUpper() == "(BI)")
                {
                    m1Bim++;
                }
                else
                {
                    m1Nor++;
                }
            }
            if (elg.ElementAt(i).mdu_codigo == "2")
            {
                if (elg.ElementAt(i).Bimodular.ToUpper() == "(BI)")
                {
                    m2Bim++;
                }
                else
                {
                    m2Nor++;
                }
            }
            if (elg.ElementAt(i).mdu_codigo == "3")
            {
                if (elg.ElementAt(i).Bimodular.ToUpper() == "(BI)")
                {
                    m3Bim++;
                }
                else
                {
                    m3Nor++;
                }
            }
            if (elg.ElementAt(i).mdu_codigo == "4")
            {
                if (elg.ElementAt(i).Bimodular.ToUpper() == "(BI)")
                {
                    m4Bim++;
                }
                else
                {
                    m4Nor++;
                }
            }
            if (elg.ElementAt(i).mdu_codigo == "5")
            {
                if (elg.ElementAt(i).Bimodular.ToUpper() == "(BI)")
                {
                    m5Bim++;
                }
                else
                {
                    m5Nor++;
                }
            }
            if (elg.ElementAt(i).mdu_codigo == "6")
            {
                if (elg.ElementAt(i).Bimodular.ToUpper() == "(BI)")
                {
                    m6Bim++;
                }
                else
                {
                    m6Nor++;
                }
            }
        }
        // Entries whose module code is outside "0" to "6" are left out of the total. For example,
        // one normal subject in module 1 and one "(Bi)" subject in module 2 give 1 + 2 = 3.
        sum = m0Nor + (m0Bim * 2) + m1Nor + (m1Bim * 2) + m2Nor + (m2Bim * 2) + m3Nor + (m3Bim * 2) + m4Nor + (m4Bim * 2) + m5Nor + (m5Bim * 2) + m6Nor + (m6Bim * 2);
        TotalMaterias = sum;
    }
    /// <summary>
    /// Plain count of elg entries with this module code; a "(Bi)" subject counts once here.
    /// </summary>
    public int CantidadMateriasxModulo(string modulo)
    {
        int tam = 0;
        for (int i = 0; i < elg.Count; i++)
        {
            if (elg.ElementAt(i).mdu_codigo == modulo)
            {
                tam++;
            }
        }
        return tam;
    }
    /// <summary>
    /// Counts elg entries in the module and adds one more for each entry labelled exactly "SI".
    /// "(Bi)" and "(E)" entries count as one.
    /// </summary>
    private int TamanoMateriasxModulo(string modulo)
    {
        int tam = 0;
        for (int i = 0; i < elg.Count; i++)
        {
            if (elg.ElementAt(i).mdu_codigo == modulo)
            {
                tam++;
                if (elg.ElementAt(i).Bimodular == "SI")
                {
                    tam += 1;
                }
            }
        }
        return tam;
    }

    #endregion
    //datagrid para el modulo
    private async void sfGrid_GridTapped(object sender, Syncfusion.Maui.DataGrid.DataGridCellTappedEventArgs e)
    {
        // Taps outside a data row carry no RowData and are ignored.
        if (e.RowData == null) return;
        // The cast assumes the grid is bound to oferta, which is what CargarProgramacion does.
        fa_Cartelera Item = (fa_Cartelera)e.RowData;
        // A row is treated as taken only if elg holds the same module, group and subject. Tapping
        // an untaken row does nothing.
        for (int i = 0; i < elg.Count; i++)
        {
            if (elg.ElementAt(i).mdu_codigo == Item.mdu_codigo && elg.ElementAt(i).grp_grupo == Item.grp_grupo && elg.ElementAt(i).mat_codigo == Item.mat_codigo)
            {
                // Subjects in the oblg list are withdrawn from every module at once, after the
                // user confirms.
                if (EsProyectoX(Item.mat_codigo))
                {
                    if (await DisplayAlert("Inscripción", "Al retirar la materia :" + Item.columna1 + ". Se  retirará de los 5 módulos en los que está programada.", "Proceder", "Retornar"))
                    {
                        // Clears the mark on every oferta row with this subject code and lowers
                        // SinConfirmar once per such row. The elg entries are left in place in
                        // this branch.
                        for (int i1 = 0; i1 < oferta.Count; i1++)
                        {
                            if (oferta.ElementAt(i1).mat_codigo == Item.mat_codigo)
                            {
                                oferta.ElementAt(i1).mat_anclada = "";
                                if (Materias.BadgeText == "")
                                {
                                    Materias.BadgeText = "0";
                                }
                                SinConfirmar--;
                                bgSinConfirmar.Text = SinConfirmar.ToString();
                            }
                        }

                        sfGrid.ItemsSource = oferta;
                        sfGrid.Refresh();

                    }
                }
                else
                {
                    // The state is compared as stored, without the Trim and ToUpper applied during
                    // loading.
                    if (elg.ElementAt(i).estado == _confirmada)
                    {
                        await DisplayAlert("Inscripción", "No se puede retirar una materia CONFIRMADA.", "Aceptar");
                        return;
                    }
                    else
                    {
                        if (await DisplayAlert("Inscripción", "Retirar la materia de mi Programación?", "Si", "No"))
                        {
                            // Withdrawing a "(Bi)" subject lowers SinConfirmar by 2, mirroring how
                            // it was added.
                            int mas = 1;
                            if (elg.ElementAt(i).Bimodular == "(Bi)")
                            {
                                mas = 2;
                            }
                            // Only "(E)" rows decrease CantidadElectivas.
                            if (elg.ElementAt(i).Bimodular == "(E)")
                            {
                                CantidadElectivas--;
                            }
                            elg.ElementAt(i).mat_anclada = "";
                            // The entry is removed before Tag clears the matching oferta mark, so
                            // the two lists stay in step.
                            elg.RemoveAt(i);
                            Tag(Item.sem_codigo, Item.mdu_codigo, Item.mat_codigo, Item.grp_grupo, Item.tur_horario, Item.mdl_codigo, "");
                            sfGrid.ItemsSource = oferta;
                            sfGrid.Refresh();
                            if (Materias.BadgeText == "")
                            {
                                Materias.BadgeText = "0";
                            }
                            SinConfirmar -= mas;
                            bgSinConfirmar.Text = SinConfirmar.ToString();
                            // Returning here is needed because RemoveAt shifted elg, so index i
                            // now points at the next element.
                            return;
                        }
                    }             
                }
            }
        }
    }
    /// <summary>
    /// Linear search for the code in oblg; returns true on the first equal entry.
    /// </summary>
    private bool EsProyectoX(string cod)
    {
        for (int i=0; i < oblg.Count(); i++)
        {
            if(oblg[i]==cod)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Same linear search as EsProyectoX, but over the ingles list.
    /// </summary>
    private bool EsIngles(string cod)
    {
        bool any = false;
        for (int i = 0; i < ingles.Count(); i++)
        {
            if (ingles[i] == cod)
            {
                any = true;
                break;
            }
        }
        return any;
    }

    //datagrid para el modulo
    private async void sfGrid_GridDoubleTapped(object sender, Syncfusion.Maui.DataGrid.DataGridCellDoubleTappedEventArgs e)
    {
        try
        {
            // The handler only waits 2 ms, so a double tap has no other effect.
            await Task.Delay(2);
        }
        catch (Exception ex)
        {
            var msj = ex.Message;
        }
    }
    /// <summary>
    /// Finds the first oferta row matching all six keys and sets its mat_anclada to marca, where
    /// "X" marks the row as taken and "" unmarks it. If no row matches, nothing changes.
    /// </summary>
    private void Tag(string semestre,string modulo,string codmat,string grupo,string horario,string mdl,string marca)
    {
        for(int i=0;i < oferta.Count;i++)
        {
            if (oferta.ElementAt(i).sem_codigo == semestre && oferta.ElementAt(i).mdu_codigo == modulo && oferta.ElementAt(i).grp_grupo == grupo && oferta.ElementAt(i).tur_horario == horario && oferta.ElementAt(i).mdl_codigo == mdl && oferta.ElementAt(i).mat_codigo==codmat)
            {
                oferta.ElementAt(i).mat_anclada = marca;break;
            }
        }
    }
    /// <summary>
    /// Because this is async void, callers cannot await it and continue as soon as the alert is
    /// shown.
    /// </summary>
    private async void Mensaje(string texto)
    {
        await Application.Current.MainPage.DisplayAlert("Inscripción", texto, "Ok");
    }
}
