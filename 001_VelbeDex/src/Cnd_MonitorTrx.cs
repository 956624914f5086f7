/*
 * Plain property bag with no database attributes. Integers default to zero, Fecha holds
 * DateTime.MinValue until set, and every string from Titulo through Email starts empty rather than
 * null.
 */
using System;

namespace VelbeDex
{
    public class Cnd_MonitorTrx
    {
        public int Clave { get; set; }
        public int IdCondo { get; set; }
        public int IdIncidencia { get; set; }
        public int IdIncidenciaIdCont { get; set; }
        public int IdCont { get; set; }
        public int Estado { get; set; }
        public DateTime Fecha { get; set; }
        public int IdAdmin { get; set; }
        public int intentos { get; set; }
        public string Titulo { get; set; } = "";
        public string Descripcion { get; set; } = "";
        public string Direccion { get; set; } = "";
        public string Celular { get; set; } = "";
        public string Telefono1 { get; set; } = "";
        public string Telefono2 { get; set; } = "";
        public string Email { get; set; } = "";
    }
}
