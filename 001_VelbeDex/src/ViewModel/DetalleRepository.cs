/*
 * Builds the notification list that views read as DetalleCB items. An abstract base owns one
 * observable collection plus shared incidence fields, and the test subclass fills that collection
 * in its constructor. Each record from Cnd_DocumentosCRUD.Get_Notificaciones that has a type
 * description, a title and str_aux1 gets a state label and is routed by IdTipo.
 * GenerateNotificaciones then packs it into a DetalleCB. Whether Imagen2 is null decides a color
 * flag of 0 or 1, and every added item also resets Variables.g_Responsable.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace VelbeDex.ViewModel
{
    /// <summary>
    /// Base for repositories that expose a list of DetalleCB. Subclasses add items to detallecb in
    /// their own constructors, which run after this constructor has created the collection.
    /// </summary>
    public abstract class DetalleRepository
    {
        /// <summary>
        /// Readonly, so the reference is fixed once the base constructor runs. Views bound through
        /// Detallecb see later Add calls because the same instance is kept.
        /// </summary>
        public readonly ObservableCollection<DetalleCB> detallecb;

        public Cnd_IncidenciasHDDB? cnd_IncidenciasHDcrud;
        public Cnd_IncidenciasHD? cnd_IncidenciasHDdb;
        public Cnd_IncidenciasDTDB? cnd_IncidenciasDTcrud;
        public Cnd_IncidenciasDT? cnd_IncidenciasDTdb;

        public int p_idIncidencia;
        public bool derecha;
        public int cod_buscar;
        public Cnd_IncidenciasDTDB incDT;

        public DetalleRepository()
        {
            detallecb = new ObservableCollection<DetalleCB>();
        }

        /// <summary>
        /// Returns the same instance as detallecb, not a copy.
        /// </summary>
        public ObservableCollection<DetalleCB> Detallecb => detallecb;
    }

    public class TestDetalleRepository : DetalleRepository
    {
        const int orderCount = 100;
        private readonly Random random;

        /// <summary>
        /// Loads every notification at construction and appends the qualifying ones to Detallecb in
        /// source order. Each new instance creates its own Cnd_DocumentosCRUD and queries it again.
        /// </summary>
        public TestDetalleRepository()
        {
            Cnd_DocumentosCRUD cd = new Cnd_DocumentosCRUD();
            var tickets = cd.Get_Notificaciones();
            string descripcion = "";
            for (int i = 0; i < tickets.Count(); i++)
            {
                // Records whose Descrip_Tipo, Titulo or str_aux1 is null or empty are skipped
                // entirely, before any state label is computed.
                if (!string.IsNullOrEmpty(tickets.ElementAt(i).Descrip_Tipo) && !string.IsNullOrEmpty(tickets.ElementAt(i).Titulo) && !string.IsNullOrEmpty(tickets.ElementAt(i).str_aux1))
                {
                    // Estado selects the suffix on the uppercased, trimmed subtype. For example,
                    // Descrip_SubTipo " aviso " with Estado 0 gives "AVISO (Pendiente)", and
                    // Estado 1 gives just "AVISO".
                    switch (tickets.ElementAt(i).Estado)
                    {
                        case 0:
                            descripcion = tickets.ElementAt(i).Descrip_SubTipo.ToUpper().Trim() + " (Pendiente)";
                            break;
                        case 1:
                            descripcion = tickets.ElementAt(i).Descrip_SubTipo.ToUpper().Trim();
                            break;
                        case 2:
                            descripcion = tickets.ElementAt(i).Descrip_SubTipo.ToUpper().Trim() + " (No aprobado)"; ;
                            break;
                        case 3:
                            descripcion = tickets.ElementAt(i).Descrip_SubTipo.ToUpper().Trim() + " (Respuesta)";
                            break;
                    }

                    // The two branches below are identical except for the idcolor argument: 0 when
                    // Imagen2 is null and 1 otherwise. GenerateNotificaciones passes that flag on
                    // to DetalleCB.
                    if (tickets.ElementAt(i).Imagen2 == null)
                    {
                        switch (tickets.ElementAt(i).IdTipo)
                        {
                            // IdTipo 900 adds nothing, so those records never appear in the list.
                            case 900:
                                break;
                            // These two types and 903 pass str_aux1 as the text argument.
                            case Variables.r_avisos:
                                Detallecb.Add(GenerateNotificaciones(descripcion, tickets.ElementAt(i).Imagen2, tickets.ElementAt(i).str_aux1, tickets.ElementAt(i).IdCont, tickets.ElementAt(i).IdIncidencia, Convert.ToDateTime(tickets.ElementAt(i).Fecha), tickets.ElementAt(i).IdCondo, tickets.ElementAt(i).IdTipo, 0, tickets.ElementAt(i).Titulo, tickets.ElementAt(i).IdSubTipo, tickets.ElementAt(i).Descrip_SubTipo, tickets.ElementAt(i).Estado));
                                break;
                            case Variables.r_objetoperdido:
                                Detallecb.Add(GenerateNotificaciones(descripcion, tickets.ElementAt(i).Imagen2, tickets.ElementAt(i).str_aux1, tickets.ElementAt(i).IdCont, tickets.ElementAt(i).IdIncidencia, Convert.ToDateTime(tickets.ElementAt(i).Fecha), tickets.ElementAt(i).IdCondo, tickets.ElementAt(i).IdTipo, 0, tickets.ElementAt(i).Titulo, tickets.ElementAt(i).IdSubTipo, tickets.ElementAt(i).Descrip_SubTipo, tickets.ElementAt(i).Estado));
                                break;
                            case 903:
                                Detallecb.Add(GenerateNotificaciones(descripcion, tickets.ElementAt(i).Imagen2, tickets.ElementAt(i).str_aux1, tickets.ElementAt(i).IdCont, tickets.ElementAt(i).IdIncidencia, Convert.ToDateTime(tickets.ElementAt(i).Fecha), tickets.ElementAt(i).IdCondo, tickets.ElementAt(i).IdTipo, 0, tickets.ElementAt(i).Titulo, tickets.ElementAt(i).IdSubTipo, tickets.ElementAt(i).Descrip_SubTipo, tickets.ElementAt(i).Estado));
                                break;
                            // Any other type joins subtype and title with a colon and no space, so
                            // "Fuga" and "Piso 3" become "Fuga:Piso 3".
                            default:
                                Detallecb.Add(GenerateNotificaciones(descripcion, tickets.ElementAt(i).Imagen2, tickets.ElementAt(i).Descrip_SubTipo + ":" + tickets.ElementAt(i).Titulo, tickets.ElementAt(i).IdCont, tickets.ElementAt(i).IdIncidencia, Convert.ToDateTime(tickets.ElementAt(i).Fecha), tickets.ElementAt(i).IdCondo, tickets.ElementAt(i).IdTipo, 0, tickets.ElementAt(i).Titulo, tickets.ElementAt(i).IdSubTipo, tickets.ElementAt(i).Descrip_SubTipo, tickets.ElementAt(i).Estado));
                                break;
                        }
                    }
                    else
                    {
                        // Same routing as the null-image branch, with idcolor set to 1.
                        switch (tickets.ElementAt(i).IdTipo)
                        {
                            case 900:
                                break;
                            case Variables.r_avisos:
                                Detallecb.Add(GenerateNotificaciones(descripcion, tickets.ElementAt(i).Imagen2, tickets.ElementAt(i).str_aux1, tickets.ElementAt(i).IdCont, tickets.ElementAt(i).IdIncidencia, Convert.ToDateTime(tickets.ElementAt(i).Fecha), tickets.ElementAt(i).IdCondo, tickets.ElementAt(i).IdTipo, 1, tickets.ElementAt(i).Titulo, tickets.ElementAt(i).IdSubTipo, tickets.ElementAt(i).Descrip_SubTipo, tickets.ElementAt(i).Estado));
                                break;
                            case Variables.r_objetoperdido:
                                Detallecb.Add(GenerateNotificaciones(descripcion, tickets.ElementAt(i).Imagen2, tickets.ElementAt(i).str_aux1, tickets.ElementAt(i).IdCont, tickets.ElementAt(i).IdIncidencia, Convert.ToDateTime(tickets.ElementAt(i).Fecha), tickets.ElementAt(i).IdCondo, tickets.ElementAt(i).IdTipo, 1, tickets.ElementAt(i).Titulo, tickets.ElementAt(i).IdSubTipo, tickets.ElementAt(i).Descrip_SubTipo, tickets.ElementAt(i).Estado));
                                break;
                            case 903:
                                Detallecb.Add(GenerateNotificaciones(descripcion, tickets.ElementAt(i).Imagen2, tickets.ElementAt(i).str_aux1, tickets.ElementAt(i).IdCont, tickets.ElementAt(i).IdIncidencia, Convert.ToDateTime(tickets.ElementAt(i).Fecha), tickets.ElementAt(i).IdCondo, tickets.ElementAt(i).IdTipo, 1, tickets.ElementAt(i).Titulo, tickets.ElementAt(i).IdSubTipo, tickets.ElementAt(i).Descrip_SubTipo, tickets.ElementAt(i).Estado));
                                break;
                            default:
                                Detallecb.Add(GenerateNotificaciones(descripcion, tickets.ElementAt(i).Imagen2, tickets.ElementAt(i).Descrip_SubTipo + ":" + tickets.ElementAt(i).Titulo, tickets.ElementAt(i).IdCont, tickets.ElementAt(i).IdIncidencia, Convert.ToDateTime(tickets.ElementAt(i).Fecha), tickets.ElementAt(i).IdCondo, tickets.ElementAt(i).IdTipo, 1, tickets.ElementAt(i).Titulo, tickets.ElementAt(i).IdSubTipo, tickets.ElementAt(i).Descrip_SubTipo, tickets.ElementAt(i).Estado));
                                break;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Maps the parameters onto the 28-argument DetalleCB constructor. Fecha fills all three
        /// date slots, descrip_tipo carries the state label built by the caller, and str_aux1 is
        /// passed twice. Idcolor goes in the 22nd slot, and the remaining slots get empty strings
        /// or zeros.
        /// </summary>
        private DetalleCB GenerateNotificaciones(string descrip_tipo, byte[] imagen2, string str_aux1, int idcont, int idincidencia, DateTime fecha, int idcondo, int idtipo, int idcolor, string titulo, int idsubtipo, string descrip_subtipo, int estado)
        {
            var detalle = new DetalleCB();
            detalle = new DetalleCB(idincidencia, idcont, "", "", descrip_tipo, str_aux1, titulo, fecha, fecha, 0, "", estado, 0, 0, imagen2, "", 0, "", fecha, "", "", idcolor, idtipo, idsubtipo, idcondo, descrip_subtipo, str_aux1, "");
            // Side effect on shared static state: every generated item resets
            // Variables.g_Responsable to an empty string.
            Variables.g_Responsable = "";
            return detalle;
        }
    }
}
