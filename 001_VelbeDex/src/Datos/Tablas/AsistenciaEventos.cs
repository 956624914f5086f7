/*
 * Plain sqlite-net row class for the table named after the class. fechaTrx is a nullable DateTime,
 * and its storage format follows the connection's DateTime setting rather than anything in this
 * class.
 */
using System;
using SQLite;

namespace VelbeDex.Datos.Tablas
{
    public class AsistenciaEventos
    {
        public int id { get; set; }
        public DateTime? fechaTrx { get; set; }
        public int? agd_estudiante { get; set; }
        public string alm_registro { get; set; }
        public string idEventoPrincipal { get; set; }
        public string idAula { get; set; }
        public string idConferencia { get; set; }
    }
}
