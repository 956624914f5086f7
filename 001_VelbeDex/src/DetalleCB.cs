/*
 * Holds one record of ids, texts, dates and an image as a bindable object. Each public property
 * reads its private field. Its setter stores a new value and raises PropertyChanged through
 * ModelObject, but only when the value differs. Instances are built either empty by the
 * parameterless constructor or fully by the positional constructor. Both constructors write the
 * fields directly, so construction never raises change events. Fecha1 and Fecha2 are strings while
 * Fecha, FechaFin and chatFecha2 are DateTime values, and no property converts between them.
 */
namespace VelbeDex;
public class DetalleCB : ModelObject
{
    /// <summary>
    /// The private fields back the public properties one to one, and both constructors assign them
    /// without going through the setters.
    /// </summary>
    int idincidencia;
    int idcont, idrespon, estado, idincidenciacont, idrespon1, chatidrespon2;
    string tipo, subtipo, titulo, descripcion, notas, name_respon, name_respon1, chatnotas2, fecha1, fecha2;
    int idcolor, idtipo, idsubtipo, idcondo;
    DateTime fecha, fechafin, chatfecha2;
    string descrip_subtipo, str_aux1, str_aux2;
    byte[] imagen2;
    /// <summary>
    /// Gives every string field an empty value rather than null and every date field today's date
    /// at midnight, so bound views have values to show before any setter runs.
    /// </summary>
    public DetalleCB()
    {
        idincidencia = 0;
        idcont = 0;
        tipo = "";
        subtipo = "";
        titulo = "";
        descripcion = "";
        notas = "";
        fecha = DateTime.Today;
        fechafin = DateTime.Today;
        idrespon = 0;
        name_respon = "";
        estado = 0;
        idincidenciacont = 0;
        idrespon1 = 0;
        // Starts with a 10-byte zeroed array rather than null or an empty array, so Imagen2.Length
        // is 10 on a fresh instance.
        imagen2 = new byte[10];
        name_respon1 = "";
        chatidrespon2 = 0;
        chatnotas2 = "";
        chatfecha2 = DateTime.Today;
        fecha1 = "";
        fecha2 = "";
        idcolor = 0;
        idtipo = 0;
        idsubtipo = 0;
        idcondo = 0;
        descrip_subtipo = "";
        str_aux1 = "";
        str_aux2 = "";
    }
    /// <summary>
    /// Arguments are positional and their order does not follow the field declarations: imagen2
    /// comes after idrespon1 and before name_respon1, and str_aux1 and str_aux2 are optional with
    /// empty-string defaults.
    /// </summary>
    public DetalleCB(int idincidencia, int idcont, string tipo, string subtipo, string titulo, string descripcion,
        string notas, DateTime fecha, DateTime fechafin, int idrespon, string name_respon,
        int estado, int idincidenciacont, int idrespon1, byte[] imagen2, string name_respon1, 
        int chatidrespon2, string chatnotas2, DateTime chatfecha2, string fecha1, string fecha2, int idcolor, int idtipo, int idsubtipo, int idcondo, string descrip_subtipo, string str_aux1="", string str_aux2="")
    {
        this.idincidencia = idincidencia;
        this.idcont = idcont;
        this.tipo = tipo;
        this.subtipo = subtipo;
        this.titulo = titulo;
        this.descripcion = descripcion;
        this.notas = notas;
        this.fecha = fecha;
        this.fechafin = fechafin;
        this.idrespon = idrespon;
        this.name_respon = name_respon;
        this.name_respon1 = name_respon1;
        this.estado = estado;
        this.idincidenciacont = idincidenciacont;
        this.idrespon1 = idrespon1;
        // Keeps a reference to the caller's array, so later edits to that array show through
        // Imagen2 without any change event.
        this.imagen2 = imagen2;
        this.chatidrespon2 = chatidrespon2;
        this.chatnotas2 = chatnotas2;
        this.chatfecha2 = chatfecha2;
        this.fecha1 = fecha1;
        this.fecha2 = fecha2;
        this.idcolor = idcolor;
        this.idtipo = idtipo;
        this.idsubtipo = idsubtipo;
        this.idcondo = idcondo;
        this.descrip_subtipo = descrip_subtipo;
        this.str_aux1 = str_aux1;
        // A null str_aux2 becomes an empty string, while every other argument, str_aux1 included,
        // is stored exactly as passed, null included.
        this.str_aux2 = str_aux2 ?? "";
    }

    /// <summary>
    /// Every property follows this pattern. The name passed to RaisePropertyChanged must match the
    /// property name exactly, case included, or bindings to that property will not refresh.
    /// Assigning the current value again raises nothing.
    /// </summary>
    public int IdCondo
    {
        get => idcondo;
        set
        {
            if (idcondo != value)
            {
                idcondo = value;
                RaisePropertyChanged("IdCondo");
            }
        }
    }
    public int IdSubTipo
    {
        get => idsubtipo;
        set
        {
            if (idsubtipo != value)
            {
                idsubtipo = value;
                RaisePropertyChanged("IdSubTipo");
            }
        }
    }
    public int IdTipo
    {
        get => idtipo;
        set
        {
            if (idtipo != value)
            {
                idtipo = value;
                RaisePropertyChanged("IdTipo");
            }
        }
    }
    public int IdColor
    {
        get => idcolor;
        set
        {
            if (idcolor != value)
            {
                idcolor = value;
                RaisePropertyChanged("IdColor");
            }
        }
    }
    public int Idincidencia
    {
        get => idincidencia;
        set
        {
            if (idincidencia != value)
            {
                idincidencia = value;
                RaisePropertyChanged("Idincidencia");
            }
        }
    }
    /// <summary>
    /// DateTime inequality compares ticks only, so assigning the same instant with a different Kind
    /// raises no event.
    /// </summary>
    public DateTime Fecha
    {
        get => fecha;
        set
        {
            if (fecha != value)
            {
                fecha = value;
                RaisePropertyChanged("Fecha");
            }
        }
    }
    /// <summary>
    /// Both the property and its event name begin in lower case, and bindings must use chatFecha2
    /// as written.
    /// </summary>
    public DateTime chatFecha2
    {
        get => chatfecha2;
        set
        {
            if (chatfecha2 != value)
            {
                chatfecha2 = value;
                RaisePropertyChanged("chatFecha2");
            }
        }
    }
    public DateTime FechaFin
    {
        get => fechafin;
        set
        {
            if (fechafin != value)
            {
                fechafin = value;
                RaisePropertyChanged("FechaFin");
            }
        }
    }
    public int IdCont
    {
        get => idcont;
        set
        {
            if (idcont != value)
            {
                idcont = value;
                RaisePropertyChanged("IdCont");
            }
        }
    }
    /// <summary>
    /// String != compares contents, so assigning an equal string built elsewhere raises nothing,
    /// but a change from null to empty does raise an event.
    /// </summary>
    public string Tipo
    {
        get => tipo;
        set
        {
            if (tipo != value)
            {
                tipo = value;
                RaisePropertyChanged("Tipo");
            }
        }
    }
    public string Descrip_SubTipo
    {
        get => descrip_subtipo;
        set
        {
            if (descrip_subtipo != value)
            {
                descrip_subtipo = value;
                RaisePropertyChanged("Descrip_SubTipo");
            }
        }
    }
    public string Fecha1
    {
        get => fecha1;
        set
        {
            if (fecha1 != value)
            {
                fecha1 = value;
                RaisePropertyChanged("Fecha1");
            }
        }
    }
    public string Fecha2
    {
        get => fecha2;
        set
        {
            if (fecha2 != value)
            {
                fecha2 = value;
                RaisePropertyChanged("Fecha2");
            }
        }
    }
    public string Subtipo
    {
        get => subtipo;
        set
        {
            if (subtipo != value)
            {
                subtipo = value;
                RaisePropertyChanged("Subtipo");
            }
        }
    }
    public string Titulo
    {
        get => titulo;
        set
        {
            if (titulo != value)
            {
                titulo = value;
                RaisePropertyChanged("Titulo");
            }
        }
    }
    public string Descripcion
    {
        get => descripcion;
        set
        {
            if (descripcion != value)
            {
                descripcion = value;
                RaisePropertyChanged("Descripcion");
            }
        }
    }
    public string Notas
    {
        get => notas;
        set
        {
            if (notas != value)
            {
                notas = value;
                RaisePropertyChanged("Notas");
            }
        }
    }
    public string chatNotas2
    {
        get => chatnotas2;
        set
        {
            if (chatnotas2 != value)
            {
                chatnotas2 = value;
                RaisePropertyChanged("chatNotas2");
            }
        }
    }
    public int IdRespon
    {
        get => idrespon;
        set
        {
            if (idrespon != value)
            {
                idrespon = value;
                RaisePropertyChanged("IdRespon");
            }
        }
    }
    public int chatIdRespon2
    {
        get => chatidrespon2;
        set
        {
            if (chatidrespon2 != value)
            {
                chatidrespon2 = value;
                RaisePropertyChanged("chatIdRespon2");
            }
        }
    }
    public int IdRespon1
    {
        get => idrespon1;
        set
        {
            if (idrespon1 != value)
            {
                idrespon1 = value;
                RaisePropertyChanged("IdRespon1");
            }
        }
    }
    public string Name_Respon
    {
        get => name_respon;
        set
        {
            if (name_respon != value)
            {
                name_respon = value;
                RaisePropertyChanged("Name_Respon");
            }
        }
    }
    public string Name_Respon1
    {
        get => name_respon1;
        set
        {
            if (name_respon1 != value)
            {
                name_respon1 = value;
                RaisePropertyChanged("Name_Respon1");
            }
        }
    }
    public int Estado
    {
        get => estado;
        set
        {
            if (estado != value)
            {
                estado = value;
                RaisePropertyChanged("Estado");
            }
        }
    }

    /// <summary>
    /// The property name IdIncidenciaidCont differs from its field and constructor parameter
    /// idincidenciacont, and the event carries the property name.
    /// </summary>
    public int IdIncidenciaidCont
    {
        get => idincidenciacont;
        set
        {
            if (idincidenciacont != value)
            {
                idincidenciacont = value;
                RaisePropertyChanged("IdIncidenciaidCont");
            }
        }
    }
    
    /// <summary>
    /// Arrays are compared by reference. Assigning a new array with identical bytes raises an
    /// event, while editing the bytes of the current array in place raises none.
    /// </summary>
    public byte[] Imagen2
    {
        get => imagen2;
        set
        {
            if (imagen2 != value)
            {
                imagen2 = value;
                RaisePropertyChanged("Imagen2");
            }
        }
    }
    public string Str_aux1
    {
        get => str_aux1;
        set
        {
            if (str_aux1 != value)
            {
                str_aux1 = value;
                RaisePropertyChanged("Str_aux1");
            }
        }
    }
    /// <summary>
    /// Unlike the constructor, this setter stores a null value as given.
    /// </summary>
    public string Str_aux2
    {
        get => str_aux2;
        set
        {
            if (str_aux2 != value)
            {
                str_aux2 = value;
                RaisePropertyChanged("Str_aux2");
            }
        }
    }
}
