/*
 * Holds one row of data as plain settable properties with a no-argument constructor, so object
 * initializers such as the one in PlanillaDataIOS.GeneratePlanillaIOS can fill it field by field.
 */
using System.Runtime.CompilerServices;
using VelbeDex.Datos;

namespace VelbeDex.Views.PlanillaAsistencia
{
    public class clsPlanillaAsistenciaIOS
    {
        public clsPlanillaAsistenciaIOS()
        {

        }

        /// <summary>
        /// Not nullable, so it reads 0 when left unset, as GeneratePlanillaIOS leaves it, since
        /// that method does not copy id.
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// lin, fs and fj are nullable ints, so an unset value reads as null rather than 0.
        /// </summary>
        public int? lin { get; set; }
        public string alm_registro { get; set; }
        public string alm_nombre { get; set; }
        public string sem_codigo { get; set; }
        public string mat_codigo { get; set; }
        public string grp_grupo { get; set; }
        public int? fs { get; set; }
        public int? fj { get; set; }
        public string bq { get; set; }
        /// <summary>
        /// d1 to d40 are nullable bools with three possible states each: true, false and null,
        /// which is also the value of any column left unassigned.
        /// </summary>
        public bool? d1 { get; set; }
        public bool? d2 { get; set; }
        public bool? d3 { get; set; }
        public bool? d4 { get; set; }
        public bool? d5 { get; set; }
        public bool? d6 { get; set; }
        public bool? d7 { get; set; }
        public bool? d8 { get; set; }
        public bool? d9 { get; set; }
        public bool? d10 { get; set; }
        public bool? d11 { get; set; }
        public bool? d12 { get; set; }
        public bool? d13 { get; set; }
        public bool? d14 { get; set; }
        public bool? d15 { get; set; }
        public bool? d16 { get; set; }
        public bool? d17 { get; set; }
        public bool? d18 { get; set; }
        public bool? d19 { get; set; }
        public bool? d20 { get; set; }
        public bool? d21 { get; set; }
        public bool? d22 { get; set; }
        public bool? d23 { get; set; }
        public bool? d24 { get; set; }
        public bool? d25 { get; set; }
        public bool? d26 { get; set; }
        public bool? d27 { get; set; }
        public bool? d28 { get; set; }
        public bool? d29 { get; set; }
        public bool? d30 { get; set; }
        public bool? d31 { get; set; }
        public bool? d32 { get; set; }
        public bool? d33 { get; set; }
        public bool? d34 { get; set; }
        public bool? d35 { get; set; }
        public bool? d36 { get; set; }
        public bool? d37 { get; set; }
        public bool? d38 { get; set; }
        public bool? d39 { get; set; }
        public bool? d40 { get; set; }
    }
}
