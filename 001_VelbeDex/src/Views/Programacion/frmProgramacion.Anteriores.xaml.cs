/*
 * Loads the courses already stored for the student into elg and checks each row against scheduling
 * rules before accepting it, unless programming is already confirmed. In that case rows are sorted
 * only by their state. Each row from Get_Materias passes through a chain of checks: English
 * course, total limit, per-module count combinations, duplicate, prerequisite, schedule clash,
 * per-module count and elective limit. Some refusals end the whole load, while others only skip
 * that row. Accepted rows raise the badge counters and are marked through Tag. A final recount
 * over all rows resets the badges and SinConfirmar, and the grid is then rebound. The file also
 * holds exit handling for when the page appears, and two loaders that fill the oblg and ingles
 * code arrays.
 */
using VelbeDex.Datos.Tablas;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
namespace VelbeDex.Views.Programacion;
public partial class frmProgramacion : ContentPage
{
    /// <summary>
    /// Rebuilds elg from scratch on each call. Any refusal that uses return leaves the method at
    /// once, so the rows after it are never read, and the recount and grid rebind at the end are
    /// skipped. In that case the badges keep the partial values reached so far.
    /// </summary>
    public void programarAnteriores()
    {
        Cnd_DocumentosCRUD crud = new Cnd_DocumentosCRUD();
        // Count() and ElementAt(i) are evaluated again on every pass, so each step below reads the
        // sequence by position instead of holding one row in a variable.
        IEnumerable<ProgramacionTmp> lstAnteriores = crud.Get_Materias();
        // Replacing the collection drops rows accepted by an earlier call, so the duplicate and
        // prerequisite checks below see only rows accepted during this call.
        elg = new ObservableCollection<fa_CarteleraBIS>();

        // Only the Materias badge and SinConfirmar restart here. bgConfirmadas and bgSinConfirmar
        // are written only once rows are processed. CantidadElectivas is not reset in this method,
        // so its value on entry counts toward the elective limit below.
        Materias.BadgeText = "0";
        SinConfirmar = 0;
        for (int i = 0; i < lstAnteriores.Count(); i++)
        {
            // Tag is called with "" for every row before any check. It is called again with "X"
            // only when the row is accepted or kept.
            Tag(lstAnteriores.ElementAt(i).sem_codigo, lstAnteriores.ElementAt(i).mdu_codigo, lstAnteriores.ElementAt(i).mat_codigo, lstAnteriores.ElementAt(i).grp_grupo, lstAnteriores.ElementAt(i).tur_horario, lstAnteriores.ElementAt(i).mdl_codigo, "");

            // yaConfirmada picks the branch for every row. Only the validating branch runs inside
            // the try.
            if (!yaConfirmada)
            {
                // An exception thrown for one row is caught below and the loop moves on to the
                // next row. A return inside this block still leaves the whole method.
                try
                {
                    // An English course ends the load with a message. No later row is read.
                    if (EsIngles(lstAnteriores.ElementAt(i).mat_codigo))
                    {
                        Mensaje("Para programar " + lstAnteriores.ElementAt(i).columna1 + " favor dirigirse a SAE");
                        return;
                    }


                    bool PuedeProgramar = false;
                    bool Materia_es_Bimod = false;
                    // The text "SI", in any letter case, or the marker "(Bi)" marks the row as
                    // bimodular here. A null Bimodular throws, and the catch below skips the row.
                    if (lstAnteriores.ElementAt(i).Bimodular.ToUpper() == "SI" || lstAnteriores.ElementAt(i).Bimodular == "(Bi)")
                    {
                        /*Siempre tienen que ir juntas*/
                        Materia_es_Bimod = true;
                    }
                    // The checks below read TotalMaterias and the per-module fields m0Nor to
                    // m5Bim. These are class fields, and ContarMateriasxModulo is called before
                    // they are read for each row.
                    ContarMateriasxModulo();
                    // The limit is checked against courses already accepted, not including this
                    // one. With matsAProgramar = 6, loading stops once TotalMaterias reaches 6.
                    if (TotalMaterias >= matsAProgramar)
                    {
                        Mensaje("No puede programar más de " + matsAProgramar.ToString() + " materias. Para mayor información, favor dirigirse a SAE");
                        return;
                    }
                    // Stays empty unless a refusing branch sets a text, and it is shown only when
                    // the row is refused.
                    string strMensaje = "";
                    // For module k the decision depends on mkNor and mkBim. From module 2 on, it
                    // also depends on the Bim counter of module k-1. A module code outside "0" to
                    // "5" matches no case, so PuedeProgramar stays false and the load ends.
                    switch (lstAnteriores.ElementAt(i).mdu_codigo)
                    {
                        case "0":
                            // Module 0 allows the row only when m0Nor is 0 with m0Bim at 0 or 1,
                            // or when m0Nor is 1 with m0Bim at 0. For example, m0Nor=1 and m0Bim=1
                            // refuses the row with the mixed-module message. Any m0Nor above 2
                            // matches no block and also refuses.
                            if (m0Nor == 0)
                            {
                                if (m0Bim == 0)
                                {
                                    /*Normal - Vacio */
                                    PuedeProgramar = true;
                                }
                                if (m0Bim == 1)
                                {
                                    /*Normal - Bi*/
                                    PuedeProgramar = true;
                                }
                                if (m0Bim == 2)
                                {
                                    /*Normal - ...*/
                                    PuedeProgramar = false;
                                    strMensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 0";
                                }
                            }
                            if (m0Nor == 1)
                            {
                                if (m0Bim == 0)
                                {
                                    /*Bi - Vacio */
                                    PuedeProgramar = true;
                                }
                                if (m0Bim == 1)
                                {
                                    /*Bi - Bi*/
                                    PuedeProgramar = false;
                                    strMensaje = "Tiene programadas 1 Materia Modular y 1 Materia BiModular en el Mód. 0";
                                }
                                if (m0Bim == 2)
                                {
                                    strMensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 0";
                                    PuedeProgramar = false;
                                }
                            }
                            if (m0Nor == 2)
                            {
                                PuedeProgramar = false;
                                strMensaje = "No se pueden programar 2 Materias Modulares en el Mód. 0";
                            }
                            break;

                        case "1":
                            // Same table as module 0, applied to m1Nor and m1Bim.
                            if (m1Nor == 0)
                            {
                                if (m1Bim == 0)
                                {
                                    /*Normal - Vacio */
                                    PuedeProgramar = true;
                                }
                                if (m1Bim == 1)
                                {
                                    /*Normal - Bi*/
                                    PuedeProgramar = true;
                                }
                                if (m1Bim == 2)
                                {
                                    /*Normal - ...*/
                                    PuedeProgramar = false;
                                    strMensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 1";
                                }
                            }
                            if (m1Nor == 1)
                            {
                                if (m1Bim == 0)
                                {
                                    /*Bi - Vacio */
                                    PuedeProgramar = true;
                                }
                                if (m1Bim == 1)
                                {
                                    /*Bi - Bi*/
                                    PuedeProgramar = false;
                                    strMensaje = "Tiene programadas 1 Materia Modular y 1 Materia BiModular en el Mód. 1";
                                }
                                if (m1Bim == 2)
                                {
                                    PuedeProgramar = false;
                                    strMensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 1";
                                }
                            }
                            if (m1Nor == 2)
                            {
                                PuedeProgramar = false;
                                strMensaje = "Tiene programadas 2 Materias Modulares en el Mód. 1";
                            }
                            break;

                        case "2":
                            // With m2Nor at 0, the count in module 1 is checked first. If m1Bim is
                            // 0 or 1, the row is allowed when m2Bim is 0 or 1. If m1Bim is 2, the
                            // row is refused whatever m2Bim holds. For example, m2Nor=0, m1Bim=2,
                            // m2Bim=0 refuses with the message about Mód. 1.
                            if (m2Nor == 0)
                            {
                                if (m1Bim == 0)
                                {
                                    /*MOD UNO NORMAL*/
                                    if (m2Bim == 0)
                                    {
                                        /*Normal - Vacio */
                                        PuedeProgramar = true;
                                    }
                                    if (m2Bim == 1)
                                    {
                                        /*Normal - Bi*/
                                        PuedeProgramar = true;
                                    }
                                    if (m2Bim == 2)
                                    {
                                        /*Normal - ...*/
                                        PuedeProgramar = false;
                                        strMensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 2";
                                    }
                                }
                                if (m1Bim == 1)
                                {
                                    /*Mod UNO con 1 BI*/
                                    if (m2Bim == 0)
                                    {
                                        /*Normal - Vacio */
                                        PuedeProgramar = true;
                                    }
                                    if (m2Bim == 1)
                                    {
                                        /*Normal - Bi*/
                                        PuedeProgramar = true;
                                    }
                                    if (m2Bim == 2)
                                    {
                                        /*Normal - ...*/
                                        PuedeProgramar = false;
                                        strMensaje = "Tiene programada 1 Materia BiModular en el Mód. 1";
                                    }
                                }
                                if (m1Bim == 2)
                                {
                                    /*Mod UNO con 2 BI*/
                                    PuedeProgramar = false;
                                    strMensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 1";
                                }


                            }
                            // With m2Nor at 1, only m1Bim=0 together with m2Bim=0 allows the row.
                            // When m1Bim is not 0 no block here matches, so the row is refused.
                            if (m2Nor == 1 && m1Bim == 0)
                            {
                                if (m2Bim == 0)
                                {
                                    /*Bi - Vacio */
                                    PuedeProgramar = true;
                                }
                                if (m2Bim == 1)
                                {
                                    /*Bi - Bi*/
                                    PuedeProgramar = false;
                                    strMensaje = "Tiene programadas 1 Materia Modulares y 1 Materia BiModular en el Mód. 2";
                                }
                                if (m2Bim == 2)
                                {
                                    /*Bi - Bi*/
                                    PuedeProgramar = false;
                                }
                            }
                            if (m2Nor == 2)
                            {
                                PuedeProgramar = false;
                                strMensaje = "Tiene programadas 2 Materias Modulares en el Mód. 2";
                            }
                            break;

                        case "3":
                            // Same shape as module 2, shifted by one: m2Bim plays the part m1Bim
                            // had. For example, m3Nor=0, m2Bim=1, m3Bim=1 allows the row.
                            if (m3Nor == 0)
                            {
                                if (m2Bim == 0)
                                {
                                    /*MOD DOS NORMAL*/
                                    if (m3Bim == 0)
                                    {
                                        /*Normal - Vacio */
                                        PuedeProgramar = true;
                                    }
                                    if (m3Bim == 1)
                                    {
                                        /*Normal - Bi*/
                                        PuedeProgramar = true;
                                    }
                                    if (m3Bim == 2)
                                    {
                                        /*Normal - ...*/
                                        PuedeProgramar = false;
                                        strMensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 3";
                                    }
                                }
                                if (m2Bim == 1)
                                {
                                    /*Mod DOS con 1 BI*/
                                    if (m3Bim == 0)
                                    {
                                        /*Normal - Vacio */
                                        PuedeProgramar = true;
                                    }
                                    if (m3Bim == 1)
                                    {
                                        /*Normal - Bi*/
                                        PuedeProgramar = true;
                                    }
                                    if (m3Bim == 2)
                                    {
                                        /*Normal - ...*/
                                        PuedeProgramar = false;
                                    }
                                }
                                if (m2Bim == 2)
                                {
                                    /*Mod DOS con 2 BI*/
                                    PuedeProgramar = false;
                                    strMensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 2";
                                }


                            }
                            // As in module 2, m3Nor=1 allows the row only with m2Bim=0 and
                            // m3Bim=0.
                            if (m3Nor == 1 && m2Bim == 0)
                            {
                                if (m3Bim == 0)
                                {
                                    /*Bi - Vacio */
                                    PuedeProgramar = true;
                                }
                                if (m3Bim == 1)
                                {
                                    /*Bi - Bi*/
                                    PuedeProgramar = false;
                                    strMensaje = "Tiene programadas 1 Materias Modular y 1 Materia BiModular en el Mód. 3";
                                }
                                if (m3Bim == 2)
                                {
                                    /*Bi - Bi*/
                                    PuedeProgramar = false;
                                }
                            }
                            if (m3Nor == 2)
                            {
                                PuedeProgramar = false;
                                strMensaje = "Tiene programadas 2 Materias Modulares en el Mód. 3";
                            }
                            break;

                        case "4":
                            // Same shape again, with m3Bim as the previous-module counter and
                            // m4Nor and m4Bim for this module.
                            if (m4Nor == 0)
                            {
                                if (m3Bim == 0)
                                {
                                    /*MOD TRES NORMAL*/
                                    if (m4Bim == 0)
                                    {
                                        /*Normal - Vacio */
                                        PuedeProgramar = true;
                                    }
                                    if (m4Bim == 1)
                                    {
                                        /*Normal - Bi*/
                                        PuedeProgramar = true;
                                    }
                                    if (m4Bim == 2)
                                    {
                                        /*Normal - ...*/
                                        PuedeProgramar = false;
                                        strMensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 4";
                                    }
                                }
                                if (m3Bim == 1)
                                {
                                    /*Mod TRES con 1 BI*/
                                    if (m4Bim == 0)
                                    {
                                        /*Normal - Vacio */
                                        PuedeProgramar = true;
                                    }
                                    if (m4Bim == 1)
                                    {
                                        /*Normal - Bi*/
                                        PuedeProgramar = true;
                                    }
                                    if (m4Bim == 2)
                                    {
                                        /*Normal - ...*/
                                        PuedeProgramar = false;
                                        strMensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 4";

                                    }
                                }
                                if (m3Bim == 2)
                                {
                                    /*Mod TRES con 2 BI*/
                                    PuedeProgramar = false;
                                    strMensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 3";
                                }
                            }
                            // m4Nor=1 allows the row only when m3Bim and m4Bim are both 0.
                            if (m4Nor == 1 && m3Bim == 0)
                            {
                                if (m4Bim == 0)
                                {
                                    /*Bi - Vacio */
                                    PuedeProgramar = true;
                                }
                                if (m4Bim == 1)
                                {
                                    /*Bi - Bi*/
                                    PuedeProgramar = false;
                                    strMensaje = "Tiene programadas 1 Materias Modulares y 1 Materia BiModular en el Mód. 4";
                                }
                                if (m4Bim == 2)
                                {
                                    /*Bi - Bi*/
                                    PuedeProgramar = false;
                                    strMensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 4";
                                }
                            }
                            if (m4Nor == 2)
                            {
                                PuedeProgramar = false;
                                strMensaje = "Tiene programadas 2 Materias Modulares en el Mód. 4";
                            }
                            break;
                        // Every allowing branch here sets PuedeProgramar to !Materia_es_Bimod, so
                        // a row marked bimodular is always refused in module 5. Materia_es_Bimod
                        // is read only in this case.
                        case "5":
                            if (m5Nor == 0)
                            {
                                if (m4Bim == 0)
                                {
                                    /*MOD CUATRO NORMAL*/
                                    if (m5Bim == 0)
                                    {
                                        /*Normal - Vacio */
                                        PuedeProgramar = (!Materia_es_Bimod ? true : false);
                                    }
                                    if (m5Bim == 1)
                                    {
                                        /*Normal - Bi*/
                                        PuedeProgramar = (!Materia_es_Bimod ? true : false);
                                    }
                                    if (m5Bim == 2)
                                    {
                                        /*Normal - ...*/
                                        PuedeProgramar = (!Materia_es_Bimod ? true : false);
                                        strMensaje = "Tiene programadas 2 Materias Modulares en el Mód. 5";
                                    }
                                }
                                // For a non-bimodular row with m4Bim=1, m5Bim at 0 or 1 allows it
                                // and m5Bim=2 refuses it.
                                if (m4Bim == 1)
                                {
                                    /*Mod CUATRO con 1 BI*/
                                    if (m5Bim == 0)
                                    {
                                        /*Bi - Vacio */
                                        PuedeProgramar = (!Materia_es_Bimod ? true : false);
                                    }
                                    if (m5Bim == 1)
                                    {
                                        /*Bi - Bi*/
                                        PuedeProgramar = (!Materia_es_Bimod ? true : false);
                                    }
                                    if (m5Bim == 2)
                                    {
                                        /*Normal - ...*/
                                        PuedeProgramar = false;
                                    }
                                }
                                if (m4Bim == 2)
                                {
                                    /*Mod CUATRO con 2 BI*/
                                    PuedeProgramar = false;
                                    strMensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 4";
                                }
                            }
                            // Unlike modules 0 to 4, m5Nor=1 with m5Bim=1 still lets a
                            // non-bimodular row in here. In that case the message set below is not
                            // shown.
                            if (m5Nor == 1 && m4Bim == 0)
                            {
                                if (m5Bim == 0)
                                {
                                    /*Bi - Vacio */
                                    PuedeProgramar = (!Materia_es_Bimod ? true : false);
                                }
                                if (m5Bim == 1)
                                {
                                    /*Bi - Bi*/
                                    PuedeProgramar = (!Materia_es_Bimod ? true : false);
                                    strMensaje = "Tiene programadas 1 Materias Modular y 1 Materia BiModular en el Mód. 5";
                                }
                                if (m5Bim == 2)
                                {
                                    /*Bi - Bi*/
                                    PuedeProgramar = false;
                                    strMensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 5";
                                }
                            }
                            if (m5Nor == 2)
                            {
                                PuedeProgramar = false;
                                strMensaje = "Tiene programadas 2 Materias Modulares en el Mód. 5";
                            }
                            break;
                    }


                    // Any refusal from the switch shows its text and ends the whole load.
                    if (!PuedeProgramar)
                    {
                        Mensaje(strMensaje);
                        return;
                    }

                    /*ME FIJO QUE LA MATERIA NO ESTE YA PROGRAMADA*/
                    bool Programada = false;
                    // A code already in elg marks the row as programmed, unless some entry with
                    // that code also has the same module and group. That match clears the flag and
                    // stops the scan. For example, with "A" already in module 1, group 2, a row
                    // "A" in module 1, group 2 passes, while "A" in module 3 is refused below.
                    for (var j = 0; j < elg.Count; j++)
                    {
                        if (elg.ElementAt(j).mat_codigo == lstAnteriores.ElementAt(i).mat_codigo)
                        {
                            Programada = true;
                            if (elg.ElementAt(j).mdu_codigo == lstAnteriores.ElementAt(i).mdu_codigo && elg.ElementAt(j).grp_grupo == lstAnteriores.ElementAt(i).grp_grupo)
                            {
                                Programada = false;
                                break;
                            }
                        }
                    }

                    /*CONTROLES DE PRE-REQUISITOS*/
                    bool tengoPre = false;
                    bool ModuloAnterior = false;
                    int ModAnterior = 0;
                    bool HabilitoPreRequisitos = false;
                    // Looks in elg for the row's prerequisite code. The match must sit exactly two
                    // modules earlier, so a row in module "3" needs the prerequisite in module
                    // "1". int.Parse throws on a non-numeric module code, and the catch then skips
                    // the row.
                    for (var j = 0; j < elg.Count; j++)
                    {
                        // Runs only when elg has entries. It turns a null prerequisite into "",
                        // which matches only an elg entry whose code is "".
                        if (lstAnteriores.ElementAt(i).mat_requisito == null) { lstAnteriores.ElementAt(i).mat_requisito = ""; }
                        if (elg.ElementAt(j).mat_codigo == lstAnteriores.ElementAt(i).mat_requisito)
                        {
                            tengoPre = true;
                            ModAnterior = int.Parse(elg.ElementAt(j).mdu_codigo);
                            if ((int.Parse(lstAnteriores.ElementAt(i).mdu_codigo) - 2) == ModAnterior)
                            {
                                HabilitoPreRequisitos = true;
                                ModuloAnterior = true;
                                // This is the last statement of the loop body, so the scan goes on
                                // after a match. The last matching entry sets ModAnterior.
                                continue;
                            }
                        }
                    }

                    if (HabilitoPreRequisitos == true)
                    {
                        if (tengoPre == false)
                        {
                            Mensaje("No tiene programado el PreRequisito de " + lstAnteriores.ElementAt(i).columna1);
                            return;
                        }
                        else
                        {
                            if (ModuloAnterior == false)
                            {
                                // The module shown is the row's module minus 2, so a row in "4"
                                // names módulo 2.
                                Mensaje("El PreRequisito de " + lstAnteriores.ElementAt(i).columna1 + " debe estar programado en el módulo " + (int.Parse(lstAnteriores.ElementAt(i).mdu_codigo) - 2).ToString());
                                return;
                            }
                        }
                    }

                    // A row already programmed elsewhere gets a message, and the load moves on to
                    // the next row.
                    if (Programada == false)
                    {
                        // A true result leads to the clash messages below. The row's tur_horario
                        // is passed for both schedule arguments.
                        if (!VModuloyHorario(lstAnteriores.ElementAt(i).mdu_codigo, lstAnteriores.ElementAt(i).tur_horario, lstAnteriores.ElementAt(i).tur_horario))
                        {
                            // A count below 2 lets the row in. At 2 or more the row is refused
                            // with a message, and loading goes on.
                            if (CantidadMateriasxModulo(lstAnteriores.ElementAt(i).mdu_codigo) < 2)
                            {
                                // Row_ is 1-based here. With 3 entries already in elg, the new one
                                // gets 4. The confirmed branch uses the 0-based i instead.
                                int UltimoRegistro = elg.Count + 1;
                                if (lstAnteriores.ElementAt(i).electiva == 1)
                                {
                                    // The limit comes from the row's cant_elec. With cant_elec=2
                                    // and CantidadElectivas=2, the test 3>2 refuses the row and
                                    // ends the load. With CantidadElectivas=1, the row is counted
                                    // and added.
                                    if ((CantidadElectivas + 1) > lstAnteriores.ElementAt(i).cant_elec)
                                    {
                                        Mensaje("No puedes programar más de 2 materias electivas en el mismo semestre.");
                                        return;
                                    }
                                    else
                                    {
                                        CantidadElectivas++;
                                    }
                                }
                                // Copies the row's fields into a new entry. The two dates are
                                // stored as text through ToString.
                                elg.Add(new fa_CarteleraBIS
                                {
                                    mdu_codigo = lstAnteriores.ElementAt(i).mdu_codigo,
                                    Row_ = UltimoRegistro,
                                    alm_registro = lstAnteriores.ElementAt(i).alm_registro,
                                    mat_codigo = lstAnteriores.ElementAt(i).mat_codigo,
                                    columna1 = lstAnteriores.ElementAt(i).columna1,
                                    sem_codigo = lstAnteriores.ElementAt(i).sem_codigo,
                                    grp_grupo = lstAnteriores.ElementAt(i).grp_grupo,
                                    Bimodular = lstAnteriores.ElementAt(i).Bimodular,
                                    tur_descripcion = lstAnteriores.ElementAt(i).tur_descripcion,
                                    tur_horario = lstAnteriores.ElementAt(i).tur_horario,
                                    grp_topeinscritos = lstAnteriores.ElementAt(i).grp_topeinscritos,
                                    grp_nroinscritos = lstAnteriores.ElementAt(i).grp_nroinscritos,
                                    electiva = lstAnteriores.ElementAt(i).electiva,
                                    estado = lstAnteriores.ElementAt(i).estado,
                                    cant_elec = lstAnteriores.ElementAt(i).cant_elec,
                                    mdu_fchInicio = lstAnteriores.ElementAt(i).mdu_fchInicio.ToString(),
                                    mdu_fchFinal = lstAnteriores.ElementAt(i).mdu_fchFinal.ToString(),
                                    mat_equivalente = lstAnteriores.ElementAt(i).mat_equivalente,
                                    cod_equivalente = lstAnteriores.ElementAt(i).cod_equivalente,
                                });

                                //Actualizo el contador de materias programadas
                                if (Materias.BadgeText == "") { Materias.BadgeText = "0"; }
                                // Only the exact text "(Bi)" weighs 2 here. A row marked "SI"
                                // passed the bimodular check earlier but adds 1.
                                int Bimodular = 1; if (lstAnteriores.ElementAt(i).Bimodular == "(Bi)") { Bimodular = 2; }
                                // int.Parse needs a number in the badge. The line above turns an
                                // empty badge into "0" first.
                                Materias.BadgeText = (int.Parse(Materias.BadgeText) + Bimodular).ToString();
                                // Mirrors the Materias badge while loading. The recount at the end
                                // overwrites it.
                                bgConfirmadas.Text = Materias.BadgeText;

                                // Second Tag call for the same row, now with "X", made only after
                                // the row was added.
                                Tag(lstAnteriores.ElementAt(i).sem_codigo, lstAnteriores.ElementAt(i).mdu_codigo, lstAnteriores.ElementAt(i).mat_codigo, lstAnteriores.ElementAt(i).grp_grupo, lstAnteriores.ElementAt(i).tur_horario, lstAnteriores.ElementAt(i).mdl_codigo, "X");

                                // The grid is bound to oferta, not to elg, and is
                                // rebound after every accepted row.
                                sfGrid.ItemsSource = oferta;
                                sfGrid.Refresh();
                            }
                            else
                            {
                                Mensaje("No puedes programar más de 2 materias por módulo");
                            }
                        }
                        else
                        {
                            // BimodularModAnterior is a field read only when a clash is reported.
                            // It is set back to false after its message, so a later clash does not
                            // show the bimodular text again unless the flag is set once more.
                            if (BimodularModAnterior)
                            {
                                Mensaje("Tiene programada una materia Bimodular en el módulo anterior en el mismo horario.");
                                BimodularModAnterior = false;
                            }
                            else
                            {
                                Mensaje("Ya tiene otra materia en el mismo módulo y horario");
                            }
                        }
                    }
                    else
                    {
                        // Same course already placed in a different module or group. The row is
                        // skipped, and loading goes on.
                        Mensaje("Ya tiene programada la misma materia en el Semestre.");
                    }
                }
                catch (Exception ex)
                {
                    /*CONTINUAR*/
                }
            }
            else
            {
                /*PROGRAMACIÓN YA CONFIRMADA*/
                if (lstAnteriores.ElementAt(i).estado.Trim().ToUpper() == _confirmada)
                {
                    // Reached only in confirmed mode. This branch checks no rule and runs outside
                    // the try, so a null estado throws out of the method. Row_ takes the source
                    // position i, so the third row gets 2.
                    elg.Add(new fa_CarteleraBIS
                    {
                        mdu_codigo = lstAnteriores.ElementAt(i).mdu_codigo,
                        Row_ = i,
                        alm_registro = lstAnteriores.ElementAt(i).alm_registro,
                        mat_codigo = lstAnteriores.ElementAt(i).mat_codigo,
                        columna1 = lstAnteriores.ElementAt(i).columna1,
                        sem_codigo = lstAnteriores.ElementAt(i).sem_codigo,
                        grp_grupo = lstAnteriores.ElementAt(i).grp_grupo,
                        Bimodular = lstAnteriores.ElementAt(i).Bimodular,
                        tur_descripcion = lstAnteriores.ElementAt(i).tur_descripcion,
                        tur_horario = lstAnteriores.ElementAt(i).tur_horario,
                        grp_topeinscritos = lstAnteriores.ElementAt(i).grp_topeinscritos,
                        grp_nroinscritos = lstAnteriores.ElementAt(i).grp_nroinscritos,
                        electiva = lstAnteriores.ElementAt(i).electiva,
                        estado = lstAnteriores.ElementAt(i).estado,
                        cant_elec = lstAnteriores.ElementAt(i).cant_elec,
                        mdu_fchInicio = lstAnteriores.ElementAt(i).mdu_fchInicio.ToString(),
                        mdu_fchFinal = lstAnteriores.ElementAt(i).mdu_fchFinal.ToString(),
                        mat_equivalente = lstAnteriores.ElementAt(i).mat_equivalente,
                        cod_equivalente = lstAnteriores.ElementAt(i).cod_equivalente,
                    });

                    //Actualizo el contador de materias programadas
                    if (Materias.BadgeText == "") { Materias.BadgeText = "0"; }
                    // Confirmed rows raise the Materias badge, with the same weight of 2 for
                    // "(Bi)" and 1 otherwise.
                    int Bimodular = 1; if (lstAnteriores.ElementAt(i).Bimodular == "(Bi)") { Bimodular = 2; }
                    Materias.BadgeText = (int.Parse(Materias.BadgeText) + Bimodular).ToString();
                    bgConfirmadas.Text = Materias.BadgeText;

                    Tag(lstAnteriores.ElementAt(i).sem_codigo, lstAnteriores.ElementAt(i).mdu_codigo, lstAnteriores.ElementAt(i).mat_codigo, lstAnteriores.ElementAt(i).grp_grupo, lstAnteriores.ElementAt(i).tur_horario, lstAnteriores.ElementAt(i).mdl_codigo, "X");
                }
                // estado is trimmed and upper-cased before comparing, so a match needs
                // _sinconfirmar and _ofertada to hold upper-case text. A blank state is also taken
                // as pending. Rows in any other state are not added to elg.
                if (lstAnteriores.ElementAt(i).estado.Trim().ToUpper() == _sinconfirmar || lstAnteriores.ElementAt(i).estado.Trim().ToUpper() == _ofertada || lstAnteriores.ElementAt(i).estado.Trim().ToUpper() == "")
                {
                    elg.Add(new fa_CarteleraBIS
                    {
                        mdu_codigo = lstAnteriores.ElementAt(i).mdu_codigo,
                        Row_ = i,
                        alm_registro = lstAnteriores.ElementAt(i).alm_registro,
                        mat_codigo = lstAnteriores.ElementAt(i).mat_codigo,
                        columna1 = lstAnteriores.ElementAt(i).columna1,
                        sem_codigo = lstAnteriores.ElementAt(i).sem_codigo,
                        grp_grupo = lstAnteriores.ElementAt(i).grp_grupo,
                        Bimodular = lstAnteriores.ElementAt(i).Bimodular,
                        tur_descripcion = lstAnteriores.ElementAt(i).tur_descripcion,
                        tur_horario = lstAnteriores.ElementAt(i).tur_horario,
                        grp_topeinscritos = lstAnteriores.ElementAt(i).grp_topeinscritos,
                        grp_nroinscritos = lstAnteriores.ElementAt(i).grp_nroinscritos,
                        electiva = lstAnteriores.ElementAt(i).electiva,
                        estado = lstAnteriores.ElementAt(i).estado,
                        cant_elec = lstAnteriores.ElementAt(i).cant_elec,
                        mdu_fchInicio = lstAnteriores.ElementAt(i).mdu_fchInicio.ToString(),
                        mdu_fchFinal = lstAnteriores.ElementAt(i).mdu_fchFinal.ToString(),
                        mat_equivalente = lstAnteriores.ElementAt(i).mat_equivalente,
                        cod_equivalente = lstAnteriores.ElementAt(i).cod_equivalente,
                    });

                    //Actualizo el contador de materias programadas
                    if (Materias.BadgeText == "")
                    {
                        Materias.BadgeText = "0";
                    }

                    // Pending rows go to SinConfirmar rather than the Materias badge. For example,
                    // one "(Bi)" row plus one normal row gives 3.
                    int Bimodular = 1;
                    if (lstAnteriores.ElementAt(i).Bimodular == "(Bi)")
                    {
                        Bimodular = 2;
                    }

                    SinConfirmar = (SinConfirmar + Bimodular);
                    bgSinConfirmar.Text = SinConfirmar.ToString();

                    // Pending rows are tagged with "X" just like confirmed ones.
                    Tag(lstAnteriores.ElementAt(i).sem_codigo, lstAnteriores.ElementAt(i).mdu_codigo, lstAnteriores.ElementAt(i).mat_codigo, lstAnteriores.ElementAt(i).grp_grupo, lstAnteriores.ElementAt(i).tur_horario, lstAnteriores.ElementAt(i).mdl_codigo, "X");
                }
            }
        }

        //RECALCULO
        int CantConfirmadas = 0;
        int SinConfirm = 0;
        // Counts over every row from Get_Materias, including rows refused or skipped above. For
        // example, a confirmed normal row, a confirmed "(Bi)" row and a pending normal row give 3
        // confirmed and 1 pending. A null estado or Bimodular throws here, because this loop is
        // outside the try.
        for (int i = 0; i < lstAnteriores.Count(); i++)
        {
            // Every state other than CONFIRMADA (trimmed, any case) counts as pending, as in the
            // loop above.
            if (lstAnteriores.ElementAt(i).estado.Trim().ToUpper() != _confirmada)
            {
                // Trim is applied here, so " (Bi) " weighs 2 in the recount even though the exact
                // comparison during loading gave it 1.
                if (lstAnteriores.ElementAt(i).Bimodular.Trim() == "(Bi)")
                {
                    SinConfirm = SinConfirm + 2;
                }
                else
                {
                    SinConfirm++;
                }
            }
            else
            {
                if (lstAnteriores.ElementAt(i).Bimodular.Trim() == "(Bi)")
                {
                    CantConfirmadas = CantConfirmadas + 2;
                }
                else
                {
                    CantConfirmadas++;
                }

            }
            // Written on every pass, so the values after the last row are what remain. With no
            // rows the loop does not run, and both labels keep their earlier text.
            bgConfirmadas.Text = CantConfirmadas.ToString();
            bgSinConfirmar.Text = SinConfirm.ToString();
        }
        // The counter that adding and removing work on starts from the recount.
        SinConfirmar = SinConfirm;

        // Reached only when no rule ended the load early.
        sfGrid.ItemsSource = oferta;
        sfGrid.Refresh();
    }

    /// <summary>
    /// Checks the exit flag before the base handler runs, on every appearance of the page.
    /// </summary>
    protected override void OnAppearing()
    {
        // g_salir is read through the Variables type, so any code can ask this page to leave when
        // it next appears.
        if (Variables.g_salir == true)
        {
            Salir();
        }
        base.OnAppearing();
    }

    /// <summary>
    /// There is no await inside, so this async void method runs to completion synchronously when
    /// called.
    /// </summary>
    private async void Salir()
    {
        // The flag is cleared before navigating, so the next appearance of a page does not exit
        // again.
        Variables.g_salir = false;
        // Replaces the application's root page, so the current navigation stack, this page
        // included, is dropped.
        Application.Current.MainPage = new NavigationPage(new AppShell());
    }

    /// <summary>
    /// Fills slots 0 to 38, so oblg must hold at least 39 elements or an IndexOutOfRangeException
    /// is thrown. Several codes are written twice, for example "03092" at 0 and 20 and "03186" at 5
    /// and 17.
    /// </summary>
    void CargarObligatorias()
    {
        oblg[0] = "03092";
        oblg[1] = "03093";
        oblg[2] = "03118";
        oblg[3] = "03160";
        oblg[4] = "03173";
        oblg[5] = "03186";
        oblg[6] = "03203";
        oblg[7] = "03409";
        oblg[8] = "03443";
        oblg[9] = "03933";
        oblg[10] = "20493";

        oblg[11] = "20494";
        oblg[12] = "20495";
        oblg[13] = "20496";
        oblg[14] = "20497";
        oblg[15] = "20498";
        oblg[16] = "20499";

        // This group repeats codes already stored in slots 0 to 16, alongside new ones.
        oblg[17] = "03186";
        oblg[18] = "03264";
        oblg[19] = "03365";
        oblg[20] = "03092";
        oblg[21] = "03242";

        oblg[22] = "03409";
        oblg[23] = "03203";
        oblg[24] = "03160";
        oblg[25] = "03173";
        oblg[26] = "03347";

        oblg[27] = "03283";
        oblg[28] = "03443";
        oblg[29] = "03324";
        oblg[30] = "03118";
        oblg[31] = "03933";

        oblg[32] = "03467";
        oblg[33] = "03496";
        oblg[34] = "03093";
        oblg[35] = "03536";
        oblg[36] = "03119";
        oblg[37] = "03545";
        oblg[38] = "03529";
    }
    /// <summary>
    /// Fills slots 0 to 2, so ingles must hold at least three elements.
    /// </summary>
    void CargarIngles()
    {
        ingles[0] = "03232";
        ingles[1] = "03066";
        ingles[2] = "03308";
    }
}
