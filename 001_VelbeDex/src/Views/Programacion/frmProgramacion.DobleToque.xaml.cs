/*
 * Handles a double tap on a row of the Programación grid by trying to add the tapped offering to
 * the student's list of programmed subjects, `elg`. Confirmed rows and rows matched by `EsIngles`
 * only show a message. A row matched by `EsProyectoX` can, once the user accepts, replace the
 * whole list with every offering of that subject in modules 0 to 5. Any other row must pass, in
 * order, the semester total, the per-module table in the switch, the duplicate scan, the
 * prerequisite scan, `VModuloyHorario`, `CantidadMateriasxModulo`, a confirmation dialog, the
 * elective cap and the badge-based capacity check. Only then is it added with `mat_anclada` "X",
 * passed to `Tag`, and the grid refreshed. The shared state it reads and writes is `elg`,
 * `oferta`, the badge texts, `SinConfirmar`, `CantidadElectivas` and `BimodularModAnterior`.
 */
#region Using Directivas
using Newtonsoft.Json;
using System.Net.Http;


#endregion Using Directivas

namespace VelbeDex.Views.Programacion;

/// <summary>
/// Descripción detallada de Cartelera.
/// </summary>
public partial class frmProgramacion : ContentPage
{
    #region Métodos de Eventos Controles

    /// <summary>
    /// Método de evento doble toque sobre una celda de la grilla de Programación
    /// </summary>
    private async void sfGrid_CellDoubleTapped(object sender, Syncfusion.Maui.DataGrid.DataGridCellDoubleTappedEventArgs e)
    {
        // Every exception in the handler falls to the catch below and ends it silently. This
        // covers a null `estado`, a row that is not an `fa_Cartelera` and a module code that
        // `int.Parse` rejects.
        try
        {
            // A tap that carries no row data, such as one outside a data row, does nothing.
            if (e.RowData == null)
                return;

            // The tapped row object itself is used, not a copy, so the assignments to `dia.estado`
            // and `dia.mat_requisito` further down change the row the grid shows.
            fa_Cartelera dia = (fa_Cartelera)e.RowData;

            // The comparison trims and upper-cases `estado` first, so `_confirmada` must be stored
            // in upper case with no padding for this to match.
            if (dia.estado.Trim().ToUpper() == _confirmada)
            {
                // A confirmed subject cannot be programmed again from the grid; the handler stops
                // after the message.
                Mensaje("Materia confirmada");
                return;
            }
            else if (EsIngles(dia.mat_codigo))
            {
                // Subjects for which `EsIngles` returns true are never added here; the user is
                // only told to go to SAE.
                Mensaje("Para programar " + dia.columna1 + " favor dirigirse a SAE");
                return;
            }
            else if (EsProyectoX(dia.mat_codigo))
            {
                // Declining the dialog leaves `elg`, the badges and `oferta` untouched. Accepting
                // runs the block below, which discards all programming made so far.
                if (await DisplayAlert("Inscripción", "La materia :" + dia.columna1 + "debe inscribirse en 5 módulos (Al aceptar, la programación realizada se eliminará)", "Proceder", "Retornar"))
                {
                    // The existing programming is dropped entirely before the subject's modules
                    // are loaded, which is what the dialog warns about.
                    elg.Clear();
                    // The badge restarts from "0" so the loop below can add 1 or 2 per copied
                    // offering without counting the discarded entries.
                    this.Materias.BadgeText = "0";
                    bgConfirmadas.Text = Materias.BadgeText;

                    // Every offering loses its `mat_anclada` mark, so only the entries passed to
                    // `Tag` in the loop are marked again.
                    for (int a = 0; a < oferta.Count; a++)
                    {
                        oferta.ElementAt(a).mat_anclada = "";
                    }

                    // The outer loop walks module codes "0" to "5" and the inner loop scans all of
                    // `oferta`, so `elg` ends up ordered by module.
                    for (int i = 0; i < 6; i++) // 0 a 5 son todos los módulos
                    {
                        for (int z = 0; z < oferta.Count; z++)
                        {
                            // An offering is copied only when subject code, module code and
                            // `tur_descripcion` all equal those of the tapped row. Offerings of
                            // the same subject in another turno are ignored. If several groups
                            // match in one module, all of them are added.
                            if (oferta.ElementAt(z).mat_codigo == dia.mat_codigo && oferta.ElementAt(z).mdu_codigo == i.ToString() && oferta.ElementAt(z).tur_descripcion == dia.tur_descripcion)
                            {
                                // Unlike the regular path below, `Row_` keeps the offering's own
                                // value instead of a running count, and the two dates are stored
                                // as text.
                                elg.Add(new fa_CarteleraBIS
                                {
                                    mdu_codigo = oferta.ElementAt(z).mdu_codigo,
                                    Row_ = oferta.ElementAt(z).Row_,
                                    alm_registro = oferta.ElementAt(z).alm_registro,
                                    mat_codigo = oferta.ElementAt(z).mat_codigo,
                                    columna1 = oferta.ElementAt(z).columna1,
                                    mdu_fchInicio = oferta.ElementAt(z).mdu_fchInicio.ToString(),
                                    mdu_fchFinal = oferta.ElementAt(z).mdu_fchFinal.ToString(),
                                    sem_codigo = oferta.ElementAt(z).sem_codigo,
                                    grp_grupo = oferta.ElementAt(z).grp_grupo,
                                    Bimodular = oferta.ElementAt(z).Bimodular,
                                    tur_descripcion = oferta.ElementAt(z).tur_descripcion,
                                    tur_horario = oferta.ElementAt(z).tur_horario,
                                    grp_topeinscritos = oferta.ElementAt(z).grp_topeinscritos,
                                    grp_nroinscritos = oferta.ElementAt(z).grp_nroinscritos
                                });

                                // Guards `int.Parse` below against an empty badge text.
                                if (this.Materias.BadgeText == "")
                                {
                                    this.Materias.BadgeText = "0";
                                }

                                int suma = 1;
                                // This test is case-sensitive, unlike the `(BI)` test in the
                                // regular path. For example, an offering marked "(bi)" counts as 1
                                // here.
                                if (oferta.ElementAt(z).Bimodular == "(Bi)")
                                {
                                    suma = 2;
                                }
                                // A subject in modules 0 to 4 with one bimodular module, for
                                // instance, ends with a badge of 1+1+2+1+1 = 6. `bgConfirmadas`
                                // mirrors the same number.
                                this.Materias.BadgeText = (int.Parse(this.Materias.BadgeText) + suma).ToString();
                                bgConfirmadas.Text = Materias.BadgeText;
                                int Nro = Convert.ToInt32(dia.Row_);
                                // Each copied offering is passed to `Tag` with "X", the same mark
                                // the regular path uses for an added subject.
                                Tag(oferta.ElementAt(z).sem_codigo, oferta.ElementAt(z).mdu_codigo, oferta.ElementAt(z).mat_codigo, oferta.ElementAt(z).grp_grupo, oferta.ElementAt(z).tur_horario, oferta.ElementAt(z).mdl_codigo, "X");
                            }
                        }
                    }
                    // The source is reassigned and refreshed so the grid redraws the `mat_anclada`
                    // changes made above.
                    sfGrid.ItemsSource = oferta;
                    sfGrid.Refresh();
                }
            }
            else
            {
                // `val` is the result of the module table and starts false, so any combination the
                // table does not cover is a rejection. `val2` records whether the tapped offering
                // is bimodular, compared case-insensitively.
                bool val = false, val2 = false;
                if (dia.Bimodular.ToUpper() == "(BI)")
                {
                    val2 = true;
                }

                // Runs before `TotalMaterias` and the `m0Nor`…`m6Bim` counters are read below.
                ContarMateriasxModulo();

                // The test is strictly greater, so a total equal to `EspacioxSemestre` still
                // passes on to the module table. The message quotes `matsAProgramar`, not
                // `EspacioxSemestre`.
                if (TotalMaterias > EspacioxSemestre)
                {
                    Mensaje("No puede programar más de " + matsAProgramar + " materias. Para mayor información, favor dirigirse a SAE");
                    return;
                }
                else
                {
                    // Stays empty unless a rejecting branch sets it. A rejection with no text
                    // therefore calls `Mensaje` with an empty string.
                    string mensaje = "";
                    // Each case decides `val` from counts of regular (`mXNor`) and bimodular
                    // (`mXBim`) subjects already programmed. From module 2 on, it also uses the
                    // bimodular count of the module before. The ifs are independent, so a later
                    // matching block overwrites `val` and `mensaje` set by an earlier one.
                    switch (dia.mdu_codigo)
                    {
                        // Module 0 reads only its own counters. With no regular subject it accepts
                        // while fewer than two bimodular ones are present. With one regular
                        // subject it accepts only when no bimodular one is present. Two regular
                        // subjects reject.
                        case "0":
                            if (m0Nor == 0)
                            {
                                if (m0Bim == 0)
                                {
                                    val = true;
                                }
                                if (m0Bim == 1)
                                {
                                    val = true;
                                }
                                if (m0Bim == 2)
                                {
                                    val = false;
                                    mensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 0";
                                }
                            }
                            if (m0Nor == 1)
                            {
                                if (m0Bim == 0)
                                {
                                    val = true;
                                }

                                if (m0Bim == 1)
                                {
                                    val = false;
                                    mensaje = "Tiene programadas 1 Materia Modular y 1 Materia BiModular en el Mód. 0";
                                }
                                if (m0Bim == 2)
                                {
                                    mensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 0";
                                    val = false;
                                }
                            }
                            if (m0Nor == 2)
                            {
                                val = false;
                                mensaje = "No se pueden programar 2 Materias Modulares en el Mód. 0";
                            }
                            break;
                        // Module 1 applies the same table as module 0 to the module 1 counters;
                        // only the message texts differ.
                        case "1":
                            if (m1Nor == 0)
                            {
                                if (m1Bim == 0)
                                {
                                    val = true;
                                }
                                if (m1Bim == 1)
                                {
                                    val = true;
                                }
                                if (m1Bim == 2)
                                {
                                    val = false;
                                    mensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 1";
                                }
                            }
                            if (m1Nor == 1)
                            {
                                if (m1Bim == 0)
                                {
                                    val = true;
                                }

                                if (m1Bim == 1)
                                {
                                    val = false;
                                    mensaje = "Tiene programadas 1 Materia Modular y 1 Materia BiModular en el Mód. 1";
                                }
                                if (m1Bim == 2)
                                {
                                    val = false;
                                    mensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 1";
                                }
                            }
                            if (m1Nor == 2)
                            {
                                val = false;
                                mensaje = "Ya tiene 2 materias programadas en el Mód. 1";
                            }
                            break;
                        // Module 2 also reads `m1Bim`. With `m2Nor` at 0, an `m1Bim` of 0 or 1
                        // accepts while `m2Bim` is below 2, and an `m1Bim` of 2 rejects. For
                        // example, `m2Nor` 0, `m1Bim` 1 and `m2Bim` 1 give `val` true.
                        case "2":
                            if (m2Nor == 0)
                            {
                                if (m1Bim == 0)
                                {
                                    if (m2Bim == 0)
                                    {
                                        val = true;
                                    }
                                    if (m2Bim == 1)
                                    {
                                        val = true;
                                    }
                                    if (m2Bim == 2)
                                    {
                                        val = false;
                                        mensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 2";
                                    }
                                }
                                if (m1Bim == 1)
                                {
                                    if (m2Bim == 0)
                                    {
                                        val = true;
                                    }
                                    if (m2Bim == 1)
                                    {
                                        val = true;
                                    }
                                    if (m2Bim == 2)
                                    {
                                        val = false;
                                        mensaje = "Tiene programada 1 Materia BiModular en el Mód. 1";
                                    }
                                }
                                if (m1Bim == 2)
                                {
                                    val = false;
                                    mensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 1";
                                }
                            }

                            // One regular subject in module 2 is considered only when `m1Bim` is
                            // 0. With `m2Nor` 1 and `m1Bim` above 0, no branch runs and `val`
                            // stays false with an empty message. An `m2Bim` of 2 here also rejects
                            // without a message.
                            if (m2Nor == 1 && m1Bim == 0)
                            {
                                if (m2Bim == 0)
                                {
                                    val = true;
                                }

                                if (m2Bim == 1)
                                {
                                    val = false;
                                    mensaje = "Tiene programadas 1 Materia Modulares y 1 Materia BiModular en el Mód. 2";
                                }
                                if (m2Bim == 2)
                                {
                                    val = false;
                                }
                            }
                            // Two regular subjects in module 2 reject whatever the bimodular
                            // counts are.
                            if (m2Nor == 2)
                            {
                                val = false;
                                mensaje = "TYa tiene 2 materias programadas en el Mód. 2";
                            }
                            break;
                        // Module 3 repeats the module 2 table one step later: `m2Bim` gates
                        // `m3Nor` and `m3Bim` the same way `m1Bim` gated module 2.
                        case "3":
                            if (m3Nor == 0)
                            {
                                if (m2Bim == 0)
                                {
                                    if (m3Bim == 0)
                                    {
                                        val = true;
                                    }
                                    if (m3Bim == 1)
                                    {
                                        val = true;
                                    }
                                    if (m3Bim == 2)
                                    {
                                        val = false;
                                        mensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 3";
                                    }
                                }
                                if (m2Bim == 1)
                                {
                                    if (m3Bim == 0)
                                    {
                                        val = true;
                                    }
                                    if (m3Bim == 1)
                                    {
                                        val = true;
                                    }
                                    if (m3Bim == 2)
                                    {
                                        // `m2Bim` 1 with `m3Bim` 2 rejects without setting a
                                        // message, so an empty one is shown.
                                        val = false;
                                    }
                                }
                                if (m2Bim == 2)
                                {
                                    val = false;
                                    mensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 2";
                                }
                            }
                            // As in module 2, one regular subject in module 3 is evaluated only
                            // when `m2Bim` is 0.
                            if (m3Nor == 1 && m2Bim == 0)
                            {
                                if (m3Bim == 0)
                                {
                                    val = true;
                                }
                                if (m3Bim == 1)
                                {
                                    val = false;
                                    mensaje = "Tiene programadas 1 Materias Modular y 1 Materia BiModular en el Mód. 3";
                                }
                                if (m3Bim == 2)
                                {
                                    val = false;
                                }
                            }
                            if (m3Nor == 2)
                            {
                                val = false;
                                mensaje = "Ya tiene 2 materias programadas en el Mód. 3";
                            }
                            break;
                        // Module 4 repeats the same table with `m3Bim` as the gate and the module
                        // 4 counters.
                        case "4":
                            if (m4Nor == 0)
                            {
                                if (m3Bim == 0)
                                {
                                    if (m4Bim == 0)
                                    {
                                        val = true;
                                    }
                                    if (m4Bim == 1)
                                    {
                                        val = true;
                                    }
                                    if (m4Bim == 2) // 2 bi
                                    {
                                        val = false;
                                        mensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 4";
                                    }
                                }
                                if (m3Bim == 1)
                                {
                                    if (m4Bim == 0)
                                    {
                                        val = true;
                                    }
                                    if (m4Bim == 1)
                                    {
                                        val = true;
                                    }
                                    if (m4Bim == 2)
                                    {
                                        val = false;
                                        mensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 4";
                                    }
                                }
                                if (m3Bim == 2)
                                {
                                    val = false;
                                    mensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 3";
                                }
                            }

                            // With `m4Nor` 1 and `m3Bim` above 0, no branch runs and the tap is
                            // refused with an empty message.
                            if (m4Nor == 1 && m3Bim == 0)
                            {
                                if (m4Bim == 0)
                                {
                                    val = true;
                                }
                                if (m4Bim == 1)
                                {
                                    val = false;
                                    mensaje = "Tiene programadas 1 Materias Modulares y 1 Materia BiModular en el Mód. 4";
                                }
                                if (m4Bim == 2)
                                {
                                    val = false;
                                    mensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 4";
                                }
                            }
                            if (m4Nor == 2)
                            {
                                val = false;
                                mensaje = "Ya tiene 2 materias programadas en el Mód. 4";
                            }
                            break;
                        // In module 5 the accepting branches set `val` to `!val2`. A regular
                        // offering passes wherever the counters allow, and a bimodular one is
                        // refused there.
                        case "5":
                            if (m5Nor == 0)
                            {
                                if (m4Bim == 0)
                                {
                                    if (m5Bim == 0)
                                    {
                                        val = !val2;
                                    }
                                    if (m5Bim == 1)
                                    {
                                        val = !val2;
                                    }
                                    // `val` still follows `val2` here. For example, `m5Nor` 0,
                                    // `m4Bim` 0, `m5Bim` 2 and a regular offering give `val` true,
                                    // so this message is never shown. The same counts with a
                                    // bimodular offering show it.
                                    if (m5Bim == 2)
                                    {
                                        val = !val2;

                                        mensaje = "Tiene programadas 2 Materias Modulares en el Mód. 5";
                                    }
                                }
                                if (m4Bim == 1)
                                {
                                    if (m5Bim == 0)
                                    {
                                        val = !val2;
                                    }
                                    if (m5Bim == 1)
                                    {
                                        val = !val2;
                                    }
                                    // `m4Bim` 1 with `m5Bim` 2 refuses both kinds of offering,
                                    // with no message text.
                                    if (m5Bim == 2)
                                    {
                                        val = false;
                                    }
                                }
                                if (m4Bim == 2)
                                {
                                    val = false;
                                    mensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 4";
                                }
                            }

                            // With `m5Bim` 1, a regular offering is accepted; the message set here
                            // is shown only when the offering is bimodular.
                            if (m5Nor == 1 && m4Bim == 0)
                            {
                                if (m5Bim == 0)
                                {
                                    val = !val2;
                                }

                                if (m5Bim == 1)
                                {
                                    val = !val2;
                                    mensaje = "Tiene programadas 1 Materias Modular y 1 Materia BiModular en el Mód. 5";
                                }
                                if (m5Bim == 2)
                                {
                                    val = false;
                                    mensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 5";
                                }
                            }
                            // Two regular subjects in module 5 override every block above and
                            // reject.
                            if (m5Nor == 2)
                            {
                                val = false;
                                mensaje = "Ya tiene 2 materias programadas en el Mód. 5";
                            }

                            break;
                        // Module 6 follows the module 5 pattern, gated by `m5Bim`, with accepted
                        // branches again depending on `!val2`.
                        case "6":
                            if (m6Nor == 0)
                            {
                                if (m5Bim == 0)
                                {
                                    if (m6Bim == 0)
                                    {
                                        val = !val2;
                                    }
                                    if (m6Bim == 1)
                                    {
                                        val = !val2;
                                    }
                                    if (m6Bim == 2)
                                    {
                                        val = !val2;
                                        mensaje = "Tiene programadas 2 Materias Modulares en el Mód. 6";
                                    }
                                }
                                if (m5Bim == 1)
                                {
                                    if (m6Bim == 0)
                                    {
                                        val = !val2;
                                    }
                                    if (m6Bim == 1)
                                    {
                                        val = !val2;
                                    }
                                    if (m6Bim == 2)
                                    {
                                        val = false;
                                    }
                                }
                                if (m5Bim == 2)
                                {
                                    val = false;
                                    mensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 5";
                                }
                            }
                            if (m6Nor == 1 && m5Bim == 0)
                            {
                                if (m6Bim == 0)
                                {
                                    val = !val2;
                                }
                                if (m6Bim == 1)
                                {
                                    val = !val2;
                                    mensaje = "Tiene programadas 1 Materias Modular y 1 Materia BiModular en el Mód. 6";
                                }
                                if (m6Bim == 2)
                                {
                                    val = false;
                                    mensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 6";
                                }
                            }

                            // This block tests `m5Nor` and `m5Bim`, not module 6 counters, and
                            // runs after the ones above, so it can overwrite their result.
                            // Example: `m6Nor` 0, `m5Bim` 0, `m6Bim` 2 first give `val = !val2`.
                            // If `m5Nor` is 1, this block then sets `val` false with its own
                            // message.
                            if (m5Nor == 1 && m5Bim == 0)
                            {
                                if (m6Bim == 0)
                                {
                                    val = !val2;
                                }
                                if (m6Bim == 1)
                                {
                                    val = !val2;
                                    mensaje = "Tiene programadas 1 Materias Modular y 1 Materia BiModular en el Mód. 6";
                                }
                                if (m6Bim == 2)
                                {
                                    val = false;
                                    mensaje = "Tiene programadas 2 Materias BiModulares en el Mód. 6";
                                }
                            }
                            // Checked last, so two regular subjects in module 6 reject regardless
                            // of what the earlier blocks set.
                            if (m6Nor == 2)
                            {
                                val = false;
                                mensaje = "Tiene programadas 2 Materias Modulares en el Mód. 6";
                            }
                            break;
                        // A module code outside "0" to "6" matches no case, so `val` stays false
                        // and the user sees an empty message.
                        default:
                            break;
                    }
                   
                    // A refused combination ends the handler here, before any duplicate or
                    // prerequisite check.
                    if (!val)
                    {
                        Mensaje(mensaje);
                        return;
                    }
                    else
                    {
                        // `band` true means the subject is already in `elg` under a different
                        // module or group. That blocks the addition with the "misma materia"
                        // message at the end.
                        bool band = false;

                        //verificar materia ya programada
                        for (int i = 0; i < elg.Count; i++)
                        {
                            // Because the `estado` test is ORed in, every entry of `elg` sets
                            // `band` while that test holds, not just entries of the same subject.
                            if (elg.ElementAt(i).mat_codigo == dia.mat_codigo || dia.estado.Trim().ToUpper() == _confirmada)
                            {
                                // materia ya programada o confirmada en semestre
                                band = true;
                                // An entry with the same module and group as the tap clears `band`
                                // and stops the scan. So re-tapping an offering already in the
                                // list is not treated as a duplicate, even if an earlier entry had
                                // set `band`. It continues to the module and schedule checks
                                // instead.
                                if (elg.ElementAt(i).mdu_codigo == dia.mdu_codigo && elg.ElementAt(i).grp_grupo == dia.grp_grupo)
                                {
                                    // ya programada en ese horario misma materia
                                    band = false;
                                    break;
                                }
                            }
                        }

                        //verificar prerequisitos
                        bool programo = false;
                        // `programo` marks that the prerequisite subject is anywhere in `elg`.
                        // `programox` and `programomodreq` mark that it sits exactly two modules
                        // before the tapped one. `moduloreq` keeps the module of the last matching
                        // entry.
                        bool programox = false;
                        int moduloreq = 0;
                        bool programomodreq = false;
                        for (int i = 0; i < elg.Count; i++)
                        {
                            // A null prerequisite becomes empty so the comparison below does not
                            // match entries that have a real code.
                            if (dia.mat_requisito == null)
                                dia.mat_requisito = "";

                            //verifico si programo la materia prerequisito
                            if (elg.ElementAt(i).mat_codigo == dia.mat_requisito)
                            {
                                programo = true;
                                // Module codes are parsed as integers. For example, a tapped
                                // offering in module "4" with its prerequisite in module "2" gives
                                // 4 − 2 = 2, so both two-module flags are set.
                                moduloreq = int.Parse(elg.ElementAt(i).mdu_codigo);
                                //si el modulo del prerequisito esta 2 modulos antes
                                if (int.Parse(dia.mdu_codigo) - 2 == moduloreq)
                                {
                                    //para verificar que se puedan programar 2 modulos antes
                                    programox = true;
                                    programomodreq = true;
                                }
                            }
                        }
                        if (programox)
                        {
                            if (!programo)
                            {
                                Mensaje("No tiene programado el PreRequisito de " + dia.columna1);
                                return;
                            }
                            else
                            {
                                if (!programomodreq)
                                {
                                    Mensaje("El PreRequisito de " + dia.columna1 + " debe estar programado en el módulo " + (int.Parse(dia.mdu_codigo) - 2));
                                    return;
                                }
                            }
                        }

                        // Only an offering not already in the list under another module or group
                        // reaches the schedule, module-count and capacity checks.
                        if (!band)
                        {
                            // A true result from `VModuloyHorario` for this module, `tur_horario`
                            // and `tur_descripcion` sends control to the else branch, which
                            // reports a clash in the same module and time.
                            if (!VModuloyHorario(dia.mdu_codigo, dia.tur_horario, dia.tur_descripcion))
                            {
                                // At most two subjects per module; the count comes from
                                // `CantidadMateriasxModulo` for the tapped module.
                                if (CantidadMateriasxModulo(dia.mdu_codigo) < 2)
                                {
                                    // Declining the dialog ends the handler with nothing changed.
                                    if (await DisplayAlert("Inscripción", "¿Agregar la materia a mi Programación?", "Si", "No"))
                                    {
                                        // The new entry's `Row_` is one past the current number of
                                        // entries. For example, three programmed subjects give 4.
                                        int Nro = elg.Count() + 1;
                                        if (dia.bloque)
                                        {
                                            // Elective courses (bloque) are capped by the course's
                                            // own cant_elec. The counter is increased before the
                                            // capacity check and taken back if that check fails.
                                            if (CantidadElectivas + 1 > dia.cant_elec)
                                            {
                                                // With `cant_elec` 2 and two electives already
                                                // counted, 2 + 1 > 2 refuses the third. The message
                                                // quotes the current count, 2, and the maximum, 2.
                                                Mensaje("No puedes programar más de " + CantidadElectivas + " materia(s) electiva(s). El máximo es:" + dia.cant_elec);
                                                return;
                                            }
                                            else
                                            {
                                                // This increment happens before the semester
                                                // capacity check below, which is why that check must
                                                // undo it when it fails.
                                                CantidadElectivas += 1;
                                            }
                                        }
                                        // Keeps both badges numeric so `int.Parse` on
                                        // `bgConfirmadas.Text` below does not throw.
                                        if (this.Materias.BadgeText == "")
                                        {
                                            this.Materias.BadgeText = "0";
                                            this.bgConfirmadas.Text = "0";
                                        }

                                        // A bimodular offering occupies two places in the semester
                                        // count, a regular one occupies one. The test here is the
                                        // case-sensitive "(Bi)".
                                        int suma = 1;
                                        if (dia.Bimodular == "(Bi)")
                                        {
                                            suma = 2;
                                        }

                                        // Confirmed count from the badge plus pending count plus
                                        // this offering must not exceed `EspacioxSemestre`. For
                                        // example, 4 confirmed, 1 pending and a bimodular offering
                                        // give 7, which is refused when the limit is 6.
                                        if ((int.Parse(bgConfirmadas.Text) + SinConfirmar + suma) > EspacioxSemestre)
                                        {
                                            // Rolls back the elective increment made above, so a
                                            // refused elective does not use up a slot.
                                            if (dia.bloque)
                                                CantidadElectivas -= 1;
                                            Mensaje("No puede programar más de " + matsAProgramar + " materias. Para mayor información, favor dirigirse a SAE");
                                            return;
                                        }
                                        else
                                        {
                                            // The pending counter and its badge grow by the same 1
                                            // or 2 used in the capacity check. The check on a
                                            // later tap then sees this offering.
                                            SinConfirmar += suma;
                                            bgSinConfirmar.Text = SinConfirmar.ToString();
                                            // A null `estado` is normalised before the comparison,
                                            // and this change lands on the grid row itself.
                                            if (dia.estado == null)
                                                dia.estado = "";
                                            // The comparison here is exact, without `Trim` or
                                            // `ToUpper`. An `estado` equal to `_confirmada` or
                                            // `_ofertada` is blanked on the row and on the new
                                            // entry, so a newly added subject starts with an empty
                                            // state.
                                            if (dia.estado == _confirmada || dia.estado == _ofertada)
                                            {
                                                dia.estado = "";
                                            }
                                            // The new entry copies the row's fields, stores the
                                            // dates as text and carries `mat_anclada` "X" and
                                            // `cant_elec`. Neither of these last two is set in the
                                            // `EsProyectoX` path.
                                            elg.Add(new fa_CarteleraBIS
                                            {
                                                mdu_codigo = dia.mdu_codigo,
                                                Row_ = Nro,
                                                alm_registro = dia.alm_registro,
                                                mat_codigo = dia.mat_codigo,
                                                columna1 = dia.columna1,
                                                mdu_fchInicio = dia.mdu_fchInicio.ToString(),
                                                mdu_fchFinal = dia.mdu_fchFinal.ToString(),
                                                sem_codigo = dia.sem_codigo,
                                                grp_grupo = dia.grp_grupo,
                                                Bimodular = dia.Bimodular,
                                                tur_descripcion = dia.tur_descripcion,
                                                tur_horario = dia.tur_horario,
                                                grp_topeinscritos = dia.grp_topeinscritos,
                                                grp_nroinscritos = dia.grp_nroinscritos,
                                                electiva = dia.electiva,
                                                estado = dia.estado,
                                                mat_anclada = "X",
                                                cant_elec = dia.cant_elec
                                            });
                                            // The offering is passed to `Tag` with "X" after it is
                                            // added to `elg`, matching the `EsProyectoX` path.
                                            Tag(dia.sem_codigo, dia.mdu_codigo, dia.mat_codigo, dia.grp_grupo, dia.tur_horario, dia.mdl_codigo, "X");
                                            // The source is reassigned and refreshed so the grid
                                            // shows the updated row state.
                                            sfGrid.ItemsSource = oferta;
                                            sfGrid.Refresh();
                                        }
                                    }
                                }
                                else
                                {
                                    // Reached when `CantidadMateriasxModulo` reports two or more
                                    // subjects in the tapped module.
                                    Mensaje("No puedes programar más de 2 materias por módulo");
                                }
                            }
                            else
                            {
                                // `BimodularModAnterior` distinguishes a clash with a bimodular
                                // subject from the previous module from a plain clash in the same
                                // module and time.
                                if (BimodularModAnterior)
                                {
                                    Mensaje("Tiene programada una materia Bimodular en el módulo anterior en el mismo horario.");
                                    // The flag is cleared once shown, so a later unrelated clash
                                    // gets the plain message.
                                    BimodularModAnterior = false;
                                }
                                else
                                {
                                    // Shown for any other `VModuloyHorario` clash when
                                    // `BimodularModAnterior` is false.
                                    Mensaje("Ya tiene otra materia en el mismo módulo y horario");
                                }
                            }
                        }
                        else
                        {
                            // The subject is already programmed in another module or group, as
                            // found by the duplicate scan.
                            Mensaje("Ya tiene programada la misma materia en el Semestre.");
                        }
                    }
                }
            }
            dia = null;
        }
        catch
        {
            // Any exception ends the handler with no message to the user. Counters or badges
            // changed before the failure are not restored.
            return;
        }
    }
    #endregion Métodos de Eventos Controles
}
