/*
 * Builds an observable list of attendance rows by copying each record of the Variables.VPlanilla
 * sequence into a new clsPlanillaAsistencia, then writes the row count to
 * Variables.asis_estudiantes. PlanillaData runs this once when it is constructed, and
 * GeneratePlanilla can be called again to rebuild the list from whatever VPlanilla holds at that
 * moment. Each row carries identifying strings, a few nullable counters, a string bq and forty
 * nullable flags d1 to d40. clsPlanillaAsistenciaBloqueos has the same shape, but nothing here
 * fills it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace VelbeDex.Views.PlanillaAsistencia
{
    /// <summary>
    /// A plain mutable row with a parameterless constructor and settable properties, which is what
    /// the object initializer in GeneratePlanilla needs.
    /// </summary>
    public class clsPlanillaAsistencia
    {
        public clsPlanillaAsistencia()
        {
        }

        /// <summary>
        /// id is a non-nullable int, so a row built without it holds 0, while lin, fs and fj stay
        /// null unless they are set.
        /// </summary>
        public int id { get; set; }
        public int? lin { get; set; }
        public string alm_registro { get; set; }
        public string alm_nombre { get; set; }
        /// <summary>
        /// GeneratePlanilla does not copy sem_codigo, mat_codigo, grp_grupo, fs or fj, so rows
        /// built there leave them null.
        /// </summary>
        public string sem_codigo { get; set; }
        public string mat_codigo { get; set; }
        public string grp_grupo { get; set; }
        public int? fs { get; set; }
        public int? fj { get; set; }
        public string bq { get; set; }
        /// <summary>
        /// Each of d1 to d40 is a nullable bool, so it can be true, false or null, and
        /// GeneratePlanilla copies all three states unchanged.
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

    public class PlanillaData
    {

     /// <summary>
     /// Only this class can replace the collection. Each GeneratePlanilla call swaps in a new
     /// instance, so code that kept the old reference keeps seeing the old rows.
     /// </summary>
     public ObservableCollection<clsPlanillaAsistencia> Planillaas { get; private set; }

        public PlanillaData()
        {

            // The list is filled at construction, so Variables.VPlanilla must already be set. LINQ
            // Count() on a null source throws ArgumentNullException.
            GeneratePlanilla();
        }

        public void GeneratePlanilla()
        {
            // A fresh collection is created instead of adding to the old one, so repeated calls do
            // not accumulate duplicate rows.
            Planillaas = new ObservableCollection<clsPlanillaAsistencia>();
            // Count() runs on every loop test, and ElementAt runs on every property read. If
            // VPlanilla is not an indexed list, each of those calls walks the sequence from its
            // start. For example, 30 records mean 30 × 45 ElementAt calls: 5 for the named fields
            // plus 40 for d1 to d40.
            for (int index = 0; index < Variables.VPlanilla.Count(); index++)
            {
                // Each source record becomes a new object whose properties are assigned one by
                // one, so setting a property on a row in Planillaas does not touch the source
                // record.
                Planillaas.Add(new clsPlanillaAsistencia
                {
                    id= Variables.VPlanilla.ElementAt(index).id,
                    lin = Variables.VPlanilla.ElementAt(index).lin,
                    alm_registro = Variables.VPlanilla.ElementAt(index).alm_registro,
                    alm_nombre = Variables.VPlanilla.ElementAt(index).alm_nombre,
                    bq = Variables.VPlanilla.ElementAt(index).bq,
                    d1 = Variables.VPlanilla.ElementAt(index).d1,
                    d2 = Variables.VPlanilla.ElementAt(index).d2,
                    d3 = Variables.VPlanilla.ElementAt(index).d3,
                    d4 = Variables.VPlanilla.ElementAt(index).d4,
                    d5 = Variables.VPlanilla.ElementAt(index).d5,
                    d6 = Variables.VPlanilla.ElementAt(index).d6,
                    d7 = Variables.VPlanilla.ElementAt(index).d7,
                    d8 = Variables.VPlanilla.ElementAt(index).d8,
                    d9 = Variables.VPlanilla.ElementAt(index).d9,
                    d10 = Variables.VPlanilla.ElementAt(index).d10,
                    d11 = Variables.VPlanilla.ElementAt(index).d11,
                    d12 = Variables.VPlanilla.ElementAt(index).d12,
                    d13 = Variables.VPlanilla.ElementAt(index).d13,
                    d14 = Variables.VPlanilla.ElementAt(index).d14,
                    d15 = Variables.VPlanilla.ElementAt(index).d15,
                    d16 = Variables.VPlanilla.ElementAt(index).d16,
                    d17 = Variables.VPlanilla.ElementAt(index).d17,
                    d18 = Variables.VPlanilla.ElementAt(index).d18,
                    d19 = Variables.VPlanilla.ElementAt(index).d19,
                    d20 = Variables.VPlanilla.ElementAt(index).d20,
                    d21 = Variables.VPlanilla.ElementAt(index).d21,
                    d22 = Variables.VPlanilla.ElementAt(index).d22,
                    d23 = Variables.VPlanilla.ElementAt(index).d23,
                    d24 = Variables.VPlanilla.ElementAt(index).d24,
                    d25 = Variables.VPlanilla.ElementAt(index).d25,
                    d26 = Variables.VPlanilla.ElementAt(index).d26,
                    d27 = Variables.VPlanilla.ElementAt(index).d27,
                    d28 = Variables.VPlanilla.ElementAt(index).d28,
                    d29 = Variables.VPlanilla.ElementAt(index).d29,
                    d30 = Variables.VPlanilla.ElementAt(index).d30,
                    d31 = Variables.VPlanilla.ElementAt(index).d31,
                    d32 = Variables.VPlanilla.ElementAt(index).d32,
                    d33 = Variables.VPlanilla.ElementAt(index).d33,
                    d34 = Variables.VPlanilla.ElementAt(index).d34,
                    d35 = Variables.VPlanilla.ElementAt(index).d35,
                    d36 = Variables.VPlanilla.ElementAt(index).d36,
                    d37 = Variables.VPlanilla.ElementAt(index).d37,
                    d38 = Variables.VPlanilla.ElementAt(index).d38,
                    d39 = Variables.VPlanilla.ElementAt(index).d39,
                    d40 = Variables.VPlanilla.ElementAt(index).d40,
                });
            }

            // The count matches the number of records copied, which is 0 when VPlanilla is empty.
            // It is refreshed on every rebuild, so it tracks the latest call.
            Variables.asis_estudiantes = Planillaas.Count();
        }
    }

    /// <summary>
    /// Has the same property set as clsPlanillaAsistencia but is a separate type, so instances of
    /// one cannot be assigned to the other without copying.
    /// </summary>
    public class clsPlanillaAsistenciaBloqueos
    {
        public clsPlanillaAsistenciaBloqueos()
        {
        }

        /// <summary>
        /// As in clsPlanillaAsistencia, id defaults to 0 when unset, while the nullable lin, fs and
        /// fj default to null.
        /// </summary>
        public int id { get; set; }
        public int? lin { get; set; }
        public string alm_registro { get; set; }
        public string alm_nombre { get; set; }
        public string sem_codigo { get; set; }
        public string mat_codigo { get; set; }
        public string grp_grupo { get; set; }
        public int? fs { get; set; }
        public int? fj { get; set; }
        /// <summary>
        /// bq is a free-form string; no code here reads or checks its value.
        /// </summary>
        public string bq { get; set; }
        /// <summary>
        /// d1 to d40 are three-state nullable flags, matching the day columns of
        /// clsPlanillaAsistencia one for one.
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
