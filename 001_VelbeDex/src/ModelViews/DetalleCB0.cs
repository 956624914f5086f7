/*
 * Holds one row of six strings as a bindable model: a semester code, an area, and a docente and a
 * jefe, each paired with an agd value. Every setter reports a change through the inherited
 * RaisePropertyChanged, and only when the new text differs from the stored text.
 */
using System;

namespace VelbeDex.ModelViews
{
    public class DetalleCB0 : ModelObject
    {
        public DetalleCB0()
        {
            
        }
        /// <summary>
        /// Assigns the backing fields and not the properties, so building a row raises no change
        /// notifications. Any argument passed as null replaces that field's empty-string default
        /// with null.
        /// </summary>
        public DetalleCB0(string sem_codigo, String agd_docente, String area, String docente, String jefe, String agd_jefe)
        {
            this.sem_codigo = sem_codigo;
            this.agd_docente = agd_docente;
            this.area = area;
            this.docente = docente;
            this.jefe = jefe;
            this.agd_jefe = agd_jefe;
        }

        /// <summary>
        /// Each backing field starts as an empty string, so a row made with the parameterless
        /// constructor returns "" and not null from every property.
        /// </summary>
        private String sem_codigo = "";
        public String Sem_Codigo
        {
            get
            {
                return this.sem_codigo;
            }
            set
            {
                // String != compares by value, so assigning equal text again leaves the field
                // unchanged and raises nothing. The other five setters follow the same pattern.
                if (this.sem_codigo != value)
                {
                    this.sem_codigo = value;
                    this.RaisePropertyChanged("Sem_Codigo");
                }
            }
        }

        private String agd_docente = "";
        public String Agd_Docente
        {
            get
            {
                return this.agd_docente;
            }
            set
            {
                if (this.agd_docente != value)
                {
                    this.agd_docente = value;
                    this.RaisePropertyChanged("Agd_Docente");
                }
            }
        }

        private String area = "";
        public String Area
        {
            get
            {
                return this.area;
            }
            set
            {
                if (this.area != value)
                {
                    this.area = value;
                    this.RaisePropertyChanged("Area");
                }
            }
        }
        private String docente = "";
        public String Docente
        {
            get
            {
                return this.docente;
            }
            set
            {
                if (this.docente != value)
                {
                    this.docente = value;
                    this.RaisePropertyChanged("Docente");
                }
            }
        }
        private String jefe = "";
        public String Jefe
        {
            get
            {
                return this.jefe;
            }
            set
            {
                if (this.jefe != value)
                {
                    this.jefe = value;
                    this.RaisePropertyChanged("Jefe");
                }
            }
        }
        private String agd_jefe = "";
        public String Agd_Jefe
        {
            get
            {
                return this.agd_jefe;
            }
            set
            {
                if (this.agd_jefe != value)
                {
                    this.agd_jefe = value;
                    this.RaisePropertyChanged("Agd_Jefe");
                }
            }
        }
    }
}
