/*
 * Maps locally stored notifications into DetalleCB items and fills in missing images from their
 * URLs. The constructor first rebuilds detallecb synchronously from Cnd_IncidenciasHDDB for
 * Variables.g_condo. It then starts an unawaited background task that downloads images for records
 * with an empty Imagen2, saves them and patches the matching list items on the main thread. Two
 * static methods need no instance: one returns at most seven mapped items, and the other downloads
 * missing images for those seven records and reports whether any was saved. Errors are swallowed
 * throughout, giving empty or partial results instead of exceptions.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using SQLite;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace VelbeDex.ViewModel
{
    public class NotificacionesPushRepository
    {
        public readonly ObservableCollection<DetalleCB> detallecb;

        /// <summary>
        /// The load must finish before the background task starts, so that its main-thread patch
        /// can find items by Idincidencia. The task is not awaited, so the constructor returns
        /// before any download completes.
        /// </summary>
        public NotificacionesPushRepository()
        {
            detallecb = new ObservableCollection<DetalleCB>();
            CargarNotificacionesDesdeBD();

            // Descargar imágenes en background solo para notificaciones pendientes sin imagen
            _ = Task.Run(async () => await DescargarImagenesEnBackgroundAsync());
        }

        /// <summary>
        /// Método estático para obtener lista síncrona de notificaciones
        /// </summary>
        public static List<DetalleCB> ObtenerListaNotificaciones(int idCondo)
        {
            // Built independently of any instance collection. The mapping below matches
            // CargarNotificacionesDesdeBD field for field.
            var resultado = new List<DetalleCB>();
            
            try
            {
                var crudBD = new Cnd_IncidenciasHDDB();
                // Limitar a 7 notificaciones
                var notificaciones = crudBD.GetTodasLasNotificacionesPorCondo(idCondo).Take(7).ToList();
                // The connection can be closed before mapping because ToList has already
                // materialized every record needed.
                crudBD.Cerrrar_Conexion();
                
                // No records gives an empty list, the same result a failure before the loop
                // produces.
                if (notificaciones.Count == 0)
                {
                    return resultado;
                }

                foreach (var incidencia in notificaciones)
                {
                    // A failure on one record drops only that record; the rest are still mapped.
                    try
                    {
                        var estado = incidencia.Estado;
                        string titulo = "";
                        
                        if (!string.IsNullOrEmpty(incidencia.Descrip_SubTipo))
                        {
                            // Estado 0 to 3 add a suffix to the uppercased, trimmed subtype, and
                            // any other value gives the bare subtype. For example, "Aviso" with
                            // Estado 2 becomes "AVISO (No aprobado)".
                            titulo = estado switch
                            {
                                0 => incidencia.Descrip_SubTipo.ToUpper().Trim() + " (Pendiente)",
                                1 => incidencia.Descrip_SubTipo.ToUpper().Trim(),
                                2 => incidencia.Descrip_SubTipo.ToUpper().Trim() + " (No aprobado)",
                                3 => incidencia.Descrip_SubTipo.ToUpper().Trim() + " (Respuesta)",
                                _ => incidencia.Descrip_SubTipo.ToUpper().Trim()
                            };
                        }
                        else
                        {
                            titulo = "Notificación";
                        }

                        // The text falls back in the order str_aux1, Titulo, Descrip_SubTipo, then
                        // a fixed message. Whitespace-only values count as missing, and the chosen
                        // value is trimmed.
                        string descripcion = "";
                        if (!string.IsNullOrWhiteSpace(incidencia.str_aux1))
                        {
                            // Usar el valor exacto de la BD sin truncar
                            descripcion = incidencia.str_aux1.Trim();
                        }
                        else if (!string.IsNullOrWhiteSpace(incidencia.Titulo))
                        {
                            descripcion = incidencia.Titulo.Trim();
                        }
                        else if (!string.IsNullOrWhiteSpace(incidencia.Descrip_SubTipo))
                        {
                            descripcion = incidencia.Descrip_SubTipo.Trim();
                        }
                        else
                        {
                            descripcion = "Notificación sin descripción";
                        }

                        // Fecha is parsed with the current culture. If it is empty or unparseable,
                        // the start date becomes today at midnight.
                        DateTime fechaIni = DateTime.Today;
                        if (!string.IsNullOrEmpty(incidencia.Fecha) && DateTime.TryParse(incidencia.Fecha, out DateTime fechaParsed))
                        {
                            fechaIni = fechaParsed;
                        }

                        // Detectar si existe imagen
                        int idColor = (incidencia.Imagen2 != null && incidencia.Imagen2.Length > 0) ? 1 : 0;

                        // An item without a usable FechaFin gets equal start and end dates.
                        DateTime fechaFinal = fechaIni;
                        if (!string.IsNullOrEmpty(incidencia.FechaFin) && DateTime.TryParse(incidencia.FechaFin, out DateTime fechaFinParsed))
                        {
                            fechaFinal = fechaFinParsed;
                        }

                        // The arguments are positional. The 15th gets an empty array instead of a
                        // null Imagen2, and the 20th is the start date formatted as day/month/year
                        // hours:minutes. The 22nd is the image flag that the background download
                        // later sets to 1.
                        var detalle = new DetalleCB(
                            incidencia.IdIncidencia,
                            incidencia.IdCont,
                            incidencia.Descrip_Tipo ?? "",
                            incidencia.Descrip_SubTipo ?? "",
                            incidencia.Titulo ?? "",
                            titulo,
                            descripcion,
                            fechaIni,
                            fechaFinal,
                            0,
                            "",
                            incidencia.Estado,
                            incidencia.IdIncidenciaIdCont,
                            0,
                            incidencia.Imagen2 ?? new byte[0],
                            "",
                            0,
                            "",
                            fechaIni,
                            fechaIni.ToString("dd/MM/yyyy HH:mm"),
                            "",
                            idColor,
                            incidencia.IdTipo,
                            incidencia.IdSubTipo,
                            incidencia.IdCondo,
                            incidencia.Descrip_SubTipo ?? "",
                            incidencia.str_aux1 ?? "",
                            incidencia.str_aux2 ?? ""
                        );

                        resultado.Add(detalle);
                    }
                    catch
                    {
                        // Continuar con siguiente notificación si hay error procesando esta
                    }
                }
            }
            catch
            {
                // Retornar lista vacía si hay error general
            }

            return resultado;
        }

        public ObservableCollection<DetalleCB> Detallecb => detallecb;

        /// <summary>
        /// Descarga las imagenes pendientes para un condo específico y las guarda en BD.
        /// </summary>
        public static async Task<bool> DescargarImagenesPendientesParaCondoAsync(int idCondo)
        {
            // Becomes true once at least one image is stored. Records are handled one after
            // another, so seven downloads that each hit the ten-second client timeout add up to
            // about seventy seconds.
            bool algunaActualizada = false;
            
            try
            {
                var db = new Cnd_IncidenciasHDDB();
                // Uses the same Take(7) over the same query as ObtenerListaNotificaciones.
                var notificaciones = db.GetTodasLasNotificacionesPorCondo(idCondo).Take(7).ToList();

                foreach (var incidencia in notificaciones)
                {
                    // Descargar solo si no existe y hay URL válida
                    if ((incidencia.Imagen2 == null || incidencia.Imagen2.Length == 0) 
                        && !string.IsNullOrWhiteSpace(incidencia.Imagen1)
                        && (incidencia.Imagen1.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                        || incidencia.Imagen1.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
                    {
                        // Descargar imagen
                        var imagenData = await DescargarImagenDesdeUrlStaticAsync(incidencia.Imagen1);
                        
                        // A failed or empty download returns null and leaves the record unchanged.
                        // A database error on one record does not stop the others.
                        if (imagenData != null && imagenData.Length > 0)
                        {
                            // Guardar inmediatamente en BD
                            try
                            {
                                // The record is changed in memory before the update call, and only
                                // a successful update sets the result flag.
                                incidencia.Imagen2 = imagenData;
                                db.UpdCnd_IncidenciasHD(incidencia);
                                algunaActualizada = true;
                            }
                            catch
                            {
                                // Silenciar errores de BD
                            }
                        }
                    }
                }

                db.Cerrrar_Conexion();
            }
            catch
            {
                // Silenciar errores generales
            }

            return algunaActualizada;
        }

        /// <summary>
        /// Descarga una imagen desde URL (versión estática)
        /// </summary>
        private static async Task<byte[]> DescargarImagenDesdeUrlStaticAsync(string url)
        {
            // Returns null instead of throwing for a blank or relative URL, an HTTP or network
            // error, a timeout after ten seconds, or an empty body.
            if (string.IsNullOrWhiteSpace(url))
                return null;

            if (!Uri.TryCreate(url, UriKind.Absolute, out _))
                return null;

            try
            {
                // A new HttpClient is created and disposed for each download.
                using (var httpClient = new System.Net.Http.HttpClient())
                {
                    httpClient.Timeout = TimeSpan.FromSeconds(10);
                    var data = await httpClient.GetByteArrayAsync(url);
                    return data != null && data.Length > 0 ? data : null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Descarga una imagen desde una URL de forma timeout-seguro (silencia errores)
        /// </summary>
        private async Task<byte[]> DescargarImagenDesdeUrlAsync(string url)
        {
            // Behaves like DescargarImagenDesdeUrlStaticAsync: a blank, non-absolute, failed,
            // timed-out or empty download yields null.
            if (string.IsNullOrWhiteSpace(url))
            {
                return null;
            }

            try
            {
                if (!Uri.TryCreate(url, UriKind.Absolute, out _))
                {
                    return null;
                }

                using (var httpClient = new HttpClient())
                {
                    httpClient.Timeout = TimeSpan.FromSeconds(10);

                    var data = await httpClient.GetByteArrayAsync(url);

                    if (data != null && data.Length > 0)
                    {
                        return data;
                    }
                }
            }
            catch (Exception)
            {
                // Silenciar errores - nunca lanzar excepción para no afectar la notificación
            }

            return null;
        }

        /// <summary>
        /// Descarga imágenes en background para notificaciones sin descargar.
        /// Actualiza la BD y la lista en pantalla.
        /// </summary>
        private async Task DescargarImagenesEnBackgroundAsync()
        {
            // Runs on a thread-pool thread started by Task.Run in the constructor. Database reads
            // and writes happen here, while changes to detallecb are marshalled to the main
            // thread.
            try
            {
                var db = new Cnd_IncidenciasHDDB();
                // Unlike the static download method, there is no Take(7), so every notification
                // for Variables.g_condo is examined.
                var notificaciones = db.GetTodasLasNotificacionesPorCondo(Variables.g_condo);

                foreach (var incidencia in notificaciones)
                {
                    // Si Imagen2 no tiene datos → intentar descargar desde URL
                    if ((incidencia.Imagen2 == null || incidencia.Imagen2.Length == 0) 
                        && !string.IsNullOrWhiteSpace(incidencia.Imagen1))
                    {
                        if (incidencia.Imagen1.StartsWith("http://") || incidencia.Imagen1.StartsWith("https://"))
                        {
                            // Descargar imagen en background sin bloquear
                            var imagenBytes = await DescargarImagenDesdeUrlAsync(incidencia.Imagen1);
                            
                            if (imagenBytes != null && imagenBytes.Length > 0)
                            {
                                try
                                {
                                    // Actualizar el objeto de incidencia y guardar en BD
                                    incidencia.Imagen2 = imagenBytes;
                                    // The database is updated before the UI is patched. The UI
                                    // update is queued and not awaited, so the loop moves on
                                    // immediately.
                                    db.UpdCnd_IncidenciasHD(incidencia);
                                    
                                    // Actualizar en hilo principal sin esperar
                                    MainThread.BeginInvokeOnMainThread(() =>
                                    {
                                        try
                                        {
                                            // Actualizar objeto existente sin eliminar ni agregar
                                            var detalleActual = detallecb.FirstOrDefault(d => d.Idincidencia == incidencia.IdIncidencia);
                                            if (detalleActual != null)
                                            {
                                                detalleActual.Imagen2 = imagenBytes;
                                                detalleActual.IdColor = 1;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // Silenciar errores de actualización UI
                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                    // Silenciar errores de BD - continuar con siguiente notificación
                                }
                            }
                        }
                    }
                }

                db.Cerrrar_Conexion();
            }
            catch (Exception)
            {
                // Silenciar errores generales
            }
        }

        /// <summary>
        /// Rebuilds detallecb for Variables.g_condo. It clears the list, deletes old records
        /// through EliminarNotificacionesAntiguasPorCondo with the value 7, then maps every
        /// remaining record with no count limit.
        /// </summary>
        private void CargarNotificacionesDesdeBD()
        {
            try
            {
                // Clearing first means a later failure leaves the list empty or partly filled
                // rather than holding items from an earlier load.
                detallecb.Clear();
                
                var crudBD = new Cnd_IncidenciasHDDB();
                
                // LIMPIEZA: Eliminar notificaciones antiguas
                crudBD.EliminarNotificacionesAntiguasPorCondo(Variables.g_condo, 7);
                
                // INVESTIGACIÓN: Ver cuántos registros hay en la BD
                int totalEnBD = crudBD.ContarTodosLosRegistros();
                
                var diagnosticoPorCondo = crudBD.ObtenerTodosLosRegistros()
                    .GroupBy(x => x.IdCondo)
                    .Select(g => new { Condo = g.Key, Count = g.Count() })
                    .ToList();
                
                int registrosParaEsteCondo = crudBD.ContarRegistrosPorCondo(Variables.g_condo);
                
                // There is no Take(7) here, unlike ObtenerListaNotificaciones, so the bound list
                // can hold more than seven items.
                var notificaciones = crudBD.GetTodasLasNotificacionesPorCondo(Variables.g_condo).ToList();
                
                if (notificaciones.Count == 0)
                {
                    return;
                }

                foreach (var incidencia in notificaciones)
                {
                    // Per-record failures are ignored, so a bad record drops only itself.
                    try
                    {
                        // Interpretar los valores de Estado
                        int estado = incidencia.Estado;
                        
                        // Generar descripción del estado
                        string titulo = "";
                        if (!string.IsNullOrEmpty(incidencia.Descrip_SubTipo))
                        {
                            titulo = estado switch
                            {
                                0 => incidencia.Descrip_SubTipo.ToUpper().Trim() + " (Pendiente)",
                                1 => incidencia.Descrip_SubTipo.ToUpper().Trim(),
                                2 => incidencia.Descrip_SubTipo.ToUpper().Trim() + " (No aprobado)",
                                3 => incidencia.Descrip_SubTipo.ToUpper().Trim() + " (Respuesta)",
                                _ => incidencia.Descrip_SubTipo.ToUpper().Trim()
                            };
                        }
                        else
                        {
                            titulo = "Notificación";
                        }

                        // Generar texto descriptivo (prioridad: str_aux1 > Titulo > Descrip_SubTipo)
                        string descripcion = "";
                        if (!string.IsNullOrWhiteSpace(incidencia.str_aux1))
                        {
                            // Prioridad 1: Usar str_aux1 (contenido real) - USAR VALOR EXACTO DE LA BD
                            descripcion = incidencia.str_aux1.Trim();
                        }
                        else if (!string.IsNullOrWhiteSpace(incidencia.Titulo))
                        {
                            // Prioridad 2: Usar Titulo
                            descripcion = incidencia.Titulo.Trim();
                        }
                        else if (!string.IsNullOrWhiteSpace(incidencia.Descrip_SubTipo))
                        {
                            // Prioridad 3: Usar Descrip_SubTipo
                            descripcion = incidencia.Descrip_SubTipo.Trim();
                        }
                        else
                        {
                            // Fallback final
                            descripcion = "Notificación sin descripción";
                        }

                        // Parsear la fecha como DateTime
                        DateTime fechaIni = DateTime.Today;
                        // Uses the current culture; an empty or unparseable Fecha leaves today at
                        // midnight.
                        if (!string.IsNullOrEmpty(incidencia.Fecha) && DateTime.TryParse(incidencia.Fecha, out DateTime fechaParsed))
                        {
                            fechaIni = fechaParsed;
                        }

                        // Detectar si existe imagen
                        int idColor = (incidencia.Imagen2 != null && incidencia.Imagen2.Length > 0) ? 1 : 0;

                        DateTime fechaFinal = fechaIni;
                        if (!string.IsNullOrEmpty(incidencia.FechaFin) && DateTime.TryParse(incidencia.FechaFin, out DateTime fechaFinParsed))
                        {
                            fechaFinal = fechaFinParsed;
                        }

                        // Same positional layout as in ObtenerListaNotificaciones, so both methods
                        // produce interchangeable DetalleCB items.
                        var detalle = new DetalleCB(
                            incidencia.IdIncidencia,
                            incidencia.IdCont,
                            incidencia.Descrip_Tipo ?? "",
                            incidencia.Descrip_SubTipo ?? "",
                            incidencia.Titulo ?? "",
                            titulo,
                            descripcion,
                            fechaIni,
                            fechaFinal,
                            0,
                            "",
                            incidencia.Estado,
                            incidencia.IdIncidenciaIdCont,
                            0,
                            incidencia.Imagen2 ?? new byte[0],
                            "",
                            0,
                            "",
                            fechaIni,
                            fechaIni.ToString("dd/MM/yyyy HH:mm"),
                            "",
                            idColor,
                            incidencia.IdTipo,
                            incidencia.IdSubTipo,
                            incidencia.IdCondo,
                            incidencia.Descrip_SubTipo ?? "",
                            incidencia.str_aux1 ?? "",
                            incidencia.str_aux2 ?? ""
                        );

                        // Items are added on the thread running the constructor, and the later
                        // background patch relies on them being present.
                        detallecb.Add(detalle);
                    }
                    catch (Exception)
                    {
                    }
                }
                crudBD.Cerrrar_Conexion();
            }
            catch (Exception)
            {
            }
        }
    }
}
