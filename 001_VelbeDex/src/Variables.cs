/*
 * Keeps the app's process-wide state in one static class. It holds constants for service
 * endpoints, numeric codes for user types, privacy scopes and transaction types, and menu
 * captions. It also holds many mutable static values that one page writes and another reads to
 * pass selections along, plus a few shared collections. Four URL properties rebuild their text
 * from DirIp on each read, so DirIp must be assigned before they are used; until then their host
 * part is empty. The g_ properties are plain get/set wrappers over private statics with no checks,
 * locking or change notification, so the last write from any caller wins.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Collections.ObjectModel;
using VelbeDex.ModelViews;
using VelbeDex.Datos.Tablas;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.Maui.Storage;
using VelbeDex.Interfaces;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Media;
using Directory = System.IO.Directory;
using App = VelbeDex.App;
using Microsoft.Maui;
using VelbeDex.Views.PlanillaAsistencia;
using System.Net.NetworkInformation;

namespace VelbeDex
{
    /// <summary>
    /// Being static, every value here lives for the whole process and is shared by all pages.
    /// Nothing in this class resets them, so a value written during one flow stays visible to the
    /// next until something overwrites it.
    /// </summary>
    public static class Variables
    {
        /// <summary>
        /// Const strings are copied into each caller when it is compiled, so changing one requires
        /// rebuilding the code that uses it.
        /// </summary>
        public const string firebaseKey = "YOUR_FIREBASE_SERVER_KEY";
        /// <summary>
        /// Fixed at compile time, unlike _fileDownload and g_pathdescarga, which can be changed at
        /// run time.
        /// </summary>
        public const string _ANDROID_filePathDownload = "storage/emulated/0/Android/data/com.companyname.CondoApp/files/Download/";
        public static string DirIp = "";
        
        /// <summary>
        /// Unlike the computed properties below, this has a fixed host and uses the https scheme.
        /// </summary>
        public const string IP = "https://10.15.14.138/RestApi/Api/";
        /// <summary>
        /// These four constants do not depend on DirIp. They form two service roots, each with an
        /// oData and an Api path.
        /// </summary>
        public const string IPOdataWelnerix = "http://www.university.example/RestApi/oData/";
        public const string IPDataWelnerix = "http://www.university.example/RestApi/Api/";
        public const string IPOdataWelnerixGestionAcademica = "http://www.university.example/RestApiGestionAcademica/oData/";
        public const string IPApiWelnerixGestionAcademica = "http://www.university.example/RestApiGestionAcademica/Api/";


        public static string IPOdata { get { return "http://" + Variables.DirIp + "/RestApi/oData/"; } }
        /// <summary>
        /// Same host as IPOdata, but the path ends in lower-case "/api/", while the fixed constants
        /// above use "Api".
        /// </summary>
        public static string IPApi { get { return "http://" + Variables.DirIp + "/RestApi/api/"; } }
        /// <summary>
        /// Like IPOdata and IPApi, this and Carpeta_azure are built from DirIp each time they are
        /// read.
        /// </summary>
        public static string azure { get { return "http://" + Variables.DirIp + "/RestApi/api/" + "Files/Upload"; } }
        /// <summary>
        /// Stops at the service root, one level above the api and oData paths.
        /// </summary>
        public static string Carpeta_azure { get { return "http://" + Variables.DirIp + "/RestApi/"; } }
        
        /// <summary>
        /// The escaped literal is a single backslash character.
        /// </summary>
        public const string barra = "\\";
        public const int UTCHoras = 4;
        public const int TamanoFuente = 12;
        /// <summary>
        /// Same value as r_idCondo further down.
        /// </summary>
        public const int Universidad = 999;
        public const string OneSignalApiKey = "YOUR_ONESIGNAL_API_KEY";
        public const string OneSignalAppId = "YOUR_ONESIGNAL_APP_ID";

        //TIPO DE USUARIO
        public const int Estudiante = 1;
        /// <summary>
        /// The user-type codes are all distinct from each other, but some overlap numerically with
        /// the privacy codes below, so a code only has meaning once its group is known.
        /// </summary>
        public const int Docente = 2;
        public const int JA = 3;
        public const int Estacionamiento = 4;
        public const int SugerenciasSAE = 5;
        public const int SugerenciasAcad = 6;
        public const int Incidentes = 7;
        public const int Admin = 8;
        public const int Objetos = 9;
        
        /// <summary>
        /// These codes lie outside 1 through 9, so a range test from Estudiante to Objetos does not
        /// include them.
        /// </summary>
        public const int Administrativos = 15;
        public const int DocenteVisita = 14;
        public const int Registros = 1510;
        public const int RRHH = 1511;
        public const int Calidad = 1512;
        public const int Investigacion = 1513;

        /// <summary>
        /// Equal to stSugACAD below, and AsistSAE equals stObjPer, so these values cannot be told
        /// apart without context.
        /// </summary>
        public const int Egresados = 20;

        public const int AsistSAE = 30;

        /// <summary>
        /// Public and writable despite the underscore prefix. It starts empty and is independent of
        /// g_pathdescarga.
        /// </summary>
        public static string _fileDownload = "";

        //PRIVACIDAD
        public const int stSugSAE = 10;
        public const int stSugACAD = 20;
        public const int stObjPer = 30;
        public const int stIncidentes = 40;
        public const int stAvisos = 50;
        public const int stEventos = 60;
        public const int stCursos = 70;
        public const int CantidadPermisosPrivacidad = 10;
        /// <summary>
        /// Starts null, unlike ListaDocs further down, which starts as an empty list. The two are
        /// separate stores, and filling one leaves the other unchanged.
        /// </summary>
        public static IEnumerable<Cnd_Documentos> IListaDocs;
        public const int Parqueos = 250;
        //TIPO DE USUARIO
        //TIPO TRANSACCIONES
        public const int r_transacciones = 905;
        // Administration entries are the transactions' type (the admin branch serves DetalleCabeceraTrx).
        public const int idtipoADMIN = r_transacciones;
        public const int r_avisos = 901;
        public const int r_objetoperdido = 902;
        public const int r_mensajes = 903;
        //TIPO TRANSACCIONES
        //PUBLICO
        public const int r_idCondo = 999; // Condominio
        public const int r_idContUser = 1; //Valor de Condominio User
        public const int r_idContAdmin = 6; //Valor de Condominio Admin
        /// <summary>
        /// Held as strings, so comparisons against them match only the exact text, and an int 1 or
        /// "01" will not match.
        /// </summary>
        public const string r_AdOrganiTipoAdmin = "1";
        public const string r_AdOrganiTipoReader = "2";

        /// <summary>
        /// String equality is exact and case-sensitive by default, so rewording a caption changes
        /// what any comparison against it matches.
        /// </summary>
        public const string mnu_MisIncidentes = "Mis incidentes";
        public const string mnu_OtrosIncidentes = "Otros incidentes";
        public const string mnu_Buscar = "Buscar";
        public const string mnu_AgregarIncidente = "Nuevo incidente";

        /// <summary>
        /// Each flag starts false and keeps its last value until something sets it again.
        /// </summary>
        public static bool r_esAdmin = false;
        public static bool r_esNuevo = false;
        public static bool r_esPrimerCarga = false;

        /// <summary>
        /// Set separately from r_Descrip_Tipo, so nothing here keeps the id and its description in
        /// step. The same holds for r_idSubTipo and r_Descrip_SubTipo.
        /// </summary>
        public static int r_idTipo = 0;
        public static string r_Descrip_Tipo = "";
        public static string r_Tabla = "";
        public static bool r_esReader = false;
        public static string strQR = "";

        public static int r_idSubTipo = 0;
        public static string r_Descrip_SubTipo = "";

        /// <summary>
        /// Independent of g_idIncidencia further down, so writing one does not change the other.
        /// </summary>
        public static int r_idIncidencia = 0;
        public static int r_idIncidenciaidCont = 0;
        public static string r_imagen1 = "";

        public static string TipoEncuesta = "";
        public static string r_Titulo = "";
        public static string r_fechaFin = "";


        public static bool r_actualiza = false;
        /// <summary>
        /// Fixed at 10 rows of 2 columns, so only row indices 0 to 9 are valid; index 10 throws
        /// IndexOutOfRangeException. Every element starts null.
        /// </summary>
        public static string[,] Roles = new string[10, 2];
        /// <summary>
        /// Holds 200 rows, indices 0 to 199. The array size cannot grow, so a longer list needs a
        /// new array assigned to the field.
        /// </summary>
        public static string[,] TipoIncidencias = new string[200, 2];
        /// <summary>
        /// Only 10 rows, the same as Roles, even though TipoIncidencias holds 200.
        /// </summary>
        public static string[,] SubTipoIncidencias = new string[10, 2];

        /// <summary>
        /// Public field that backs g_indicePrivacidad, so the value can be read or written through
        /// either name.
        /// </summary>
        public static int _globalindicePrivacidad = 0;
        public static int g_indicePrivacidad
        {
            get { return _globalindicePrivacidad; }
            set { _globalindicePrivacidad = value; }
        }

        /// <summary>
        /// These fields have no initializers. Ints start at 0, strings at null, bools at false, and
        /// DateTimes at DateTime.MinValue until assigned.
        /// </summary>
        public static int ev_gestion;
        public static string ev_idEventoPrincipal;
        public static string ev_nombreEventoPrincipal;
        public static string ev_idAula;
        public static string ev_nombreAula;
        public static string ev_idConferencia;
        public static string ev_nombreConferencia;
        public static DateTime ev_fechaDesde;
        public static DateTime ev_fechaHasta;
        /// <summary>
        /// Separate from ev_asistentes, so updating one count leaves the other as it was.
        /// </summary>
        public static int ev_asistentes;
        public static int asis_estudiantes;
        public static bool ev_horaBol;
        public static bool g_abrepopup;

        /// <summary>
        /// Null until assigned, so readers must expect no profile image.
        /// </summary>
        private static UriImageSource _globalPerfil = null;
        public static UriImageSource g_Perfil
        {
            get { return _globalPerfil; }
            set { _globalPerfil = value; }
        }

        /// <summary>
        /// Arrays are reference types, so the getter hands out the stored array itself. A caller
        /// that changes its bytes changes what every later reader sees; the same holds for g_test2
        /// to g_test6.
        /// </summary>
        private static byte[] _globalTest = null;
        public static byte[] g_test
        {
            get { return _globalTest; }
            set { _globalTest = value; }
        }

        private static byte[] _globalTest2 = null;
        public static byte[] g_test2
        {
            get { return _globalTest2; }
            set { _globalTest2 = value; }
        }
        private static byte[] _globalTest3 = null;
        public static byte[] g_test3
        {
            get { return _globalTest3; }
            set { _globalTest3 = value; }
        }

        private static byte[] _globalTest4 = null;
        public static byte[] g_test4
        {
            get { return _globalTest4; }
            set { _globalTest4 = value; }
        }

        private static byte[] _globalTest5 = null;
        public static byte[] g_test5
        {
            get { return _globalTest5; }
            set { _globalTest5 = value; }
        }

        private static byte[] _globalTest6 = null;
        public static byte[] g_test6
        {
            get { return _globalTest6; }
            set { _globalTest6 = value; }
        }

        /// <summary>
        /// Without an initializer this reads DateTime.MinValue until set. The same applies to the
        /// other DateTime values in this class.
        /// </summary>
        private static DateTime _globalFechaFinalizacion;
        public static DateTime g_fechaFinalizacion
        {
            get { return _globalFechaFinalizacion; }
            set { _globalFechaFinalizacion = value; }
        }

        /// <summary>
        /// String values declared with "" return empty text before first use, so string methods can
        /// be called on them directly.
        /// </summary>
        private static string _globalComentarios = "";
        public static string g_comentarios
        {
            get { return _globalComentarios; }
            set { _globalComentarios = value; }
        }

        private static string _globalScreenShot = "";
        public static string g_ScreenShot
        {
            get { return _globalScreenShot; }
            set { _globalScreenShot = value; }
        }

        /// <summary>
        /// Independent of the constant r_idCondo; this one starts at 0 and changes at run time.
        /// </summary>
        private static int _globalCondo = 0;
        public static int g_condo
        {
            get { return _globalCondo; }
            set { _globalCondo = value; }
        }

        private static int _globalFilas = 0;
        public static int g_filas
        {
            get { return _globalFilas; }
            set { _globalFilas = value; }
        }

        /// <summary>
        /// Starts at 0, which matches none of the user-type constants above, so code that compares
        /// it against them finds no match until it is set.
        /// </summary>
        private static int _globalTipoUser = 0;
        public static int g_tipouser
        {
            get { return _globalTipoUser; }
            set { _globalTipoUser = value; }
        }

        private static int _globalidIncidencia = 0;
        public static int g_idIncidencia
        {
            get { return _globalidIncidencia; }
            set { _globalidIncidencia = value; }
        }

        /// <summary>
        /// Separate from g_idcontVisita and g_idIncidenciaidcont; each keeps its own value.
        /// </summary>
        private static int _globalidCont = 0;
        public static int g_idcont
        {
            get { return _globalidCont; }
            set { _globalidCont = value; }
        }

        private static string _globalTipo = "";
        public static string g_tipo
        {
            get { return _globalTipo; }
            set { _globalTipo = value; }
        }

        private static string _globalSubTipo = "";
        public static string g_subtipo
        {
            get { return _globalSubTipo; }
            set { _globalSubTipo = value; }
        }

        private static string _globalTitulo = "";
        public static string g_titulo
        {
            get { return _globalTitulo; }
            set { _globalTitulo = value; }
        }

        private static string _globalDescripcion = "";
        public static string g_descripcion
        {
            get { return _globalDescripcion; }
            set { _globalDescripcion = value; }
        }

        private static string _globalNotas = "";
        public static string g_notas
        {
            get { return _globalNotas; }
            set { _globalNotas = value; }
        }

        private static DateTime _globalFecha;
        public static DateTime g_Fecha
        {
            get { return _globalFecha; }
            set { _globalFecha = value; }
        }

        private static DateTime _globalFechaFin;
        public static DateTime g_FechaFin
        {
            get { return _globalFechaFin; }
            set { _globalFechaFin = value; }
        }

        /// <summary>
        /// This and the next two values, g_idrespon1 and g_ridrespon1, are three separate stores,
        /// and setting one does not change the others.
        /// </summary>
        private static int _globalidRespon = 0;



        public static int g_idrespon
        {
            get { return _globalidRespon; }
            set { _globalidRespon = value; }
        }
        private static int _globalidRespon1 = 0;
        public static int g_idrespon1
        {
            get { return _globalidRespon1; }
            set { _globalidRespon1 = value; }
        }

        private static int _globalridRespon1 = 0;
        public static int g_ridrespon1
        {
            get { return _globalridRespon1; }
            set { _globalridRespon1 = value; }
        }

        /// <summary>
        /// Starts at 0 like the other ids here, so 0 stands for "not yet set".
        /// </summary>
        private static int _globalidAdmin = 0;
        public static int g_idAdmin
        {
            get { return _globalidAdmin; }
            set { _globalidAdmin = value; }
        }

        private static string _globalResponsable = "";
        public static string g_Responsable
        {
            get { return _globalResponsable; }
            set { _globalResponsable = value; }
        }

        /// <summary>
        /// Independent of r_idTipo; the same applies to g_idsubtipo and r_idSubTipo.
        /// </summary>
        private static int _globalidTipo = 0;
        public static int g_idtipo
        {
            get { return _globalidTipo; }
            set { _globalidTipo = value; }
        }

        private static int _globalidSubtipo = 0;
        public static int g_idsubtipo
        {
            get { return _globalidSubtipo; }
            set { _globalidSubtipo = value; }
        }



        /// <summary>
        /// A plain int with no link to any constant in this class.
        /// </summary>
        private static int _globalEstado = 0;
        public static int g_estado
        {
            get { return _globalEstado; }
            set { _globalEstado = value; }
        }

        /// <summary>
        /// Separate from r_idIncidenciaidCont, so two values with similar names can hold different
        /// numbers.
        /// </summary>
        private static int _globalidIncidenciaidCont = 0;
        public static int g_idIncidenciaidcont
        {
            get { return _globalidIncidenciaidCont; }
            set { _globalidIncidenciaidCont = value; }
        }
        /// <summary>
        /// No initializer, so this returns null until assigned, unlike the "" strings. Calling a
        /// string method on it before then throws NullReferenceException. _2doFormulario,
        /// _Formulario, _RegistroId and the agenda fields below behave the same way.
        /// </summary>
        private static string _vieneDeFormulario;
        public static string g_vieneDeFormulario
        {
            get { return _vieneDeFormulario; }
            set { _vieneDeFormulario = value; }
        }

        /// <summary>
        /// An identifier may start with an underscore followed by a digit, so this name is legal.
        /// </summary>
        private static string _2doFormulario;
        public static string g_2doFormulario
        {
            get { return _2doFormulario; }
            set { _2doFormulario = value; }
        }

        private static string _globalPublico = "";
        public static string g_publico
        {
            get { return _globalPublico; }
            set { _globalPublico = value; }
        }

        private static string _globalEmail = "";
        public static string g_email
        {
            get { return _globalEmail; }
            set { _globalEmail = value; }
        }
        private static string _globalNombre = "";
        public static string g_nombre
        {
            get { return _globalNombre; }
            set { _globalNombre = value; }
        }

        /// <summary>
        /// Tower, floor and dpto are stored as ints that start at 0, and nothing here checks them
        /// against each other.
        /// </summary>
        private static int _globalTorre = 0;
        public static int g_torre
        {
            get { return _globalTorre; }
            set { _globalTorre = value; }
        }

        private static int _globalPiso = 0;
        public static int g_piso
        {
            get { return _globalPiso; }
            set { _globalPiso = value; }
        }

        private static int _globalDpto = 0;
        public static int g_dpto
        {
            get { return _globalDpto; }
            set { _globalDpto = value; }
        }

        /// <summary>
        /// Each path string is independent of the others; assigning g_pathGlobal does not derive
        /// g_pathMaster or g_pathCnd.
        /// </summary>
        private static string _globalPathGlobal = "";
        public static string g_pathGlobal
        {
            get { return _globalPathGlobal; }
            set { _globalPathGlobal = value; }
        }

        private static string _globalPathMaster = "";
        public static string g_pathMaster
        {
            get { return _globalPathMaster; }
            set { _globalPathMaster = value; }
        }

        private static string _globalPathCnd = "";
        public static string g_pathCnd
        {
            get { return _globalPathCnd; }
            set { _globalPathCnd = value; }
        }

        /// <summary>
        /// This is one of several separate form-name slots, alongside g_vieneDeFormulario,
        /// g_2doFormulario, g_Frm and g_FrmGo, so each must be set and read under the same name.
        /// </summary>
        private static string _Formulario;
        public static string g_Formulario
        {
            get { return _Formulario; }
            set { _Formulario = value; }
        }

        private static bool _MostrarTodos = false;
        public static bool g_MostrarTodos
        {
            get { return _MostrarTodos; }
            set { _MostrarTodos = value; }
        }

        /// <summary>
        /// Has no initializer, but a bool field still starts false.
        /// </summary>
        private static bool _Asignada;
        public static bool g_Asignada
        {
            get { return _Asignada; }
            set { _Asignada = value; }
        }

        /// <summary>
        /// The installation values from here down are set one by one. Nothing ties
        /// g_InstalacionDuracion to the gap between g_InstalacionDesde and g_InstalacionHasta, or
        /// checks that Desde is not above Hasta.
        /// </summary>
        private static int _globalInstalacion = 0;
        public static int g_instalacion
        {
            get { return _globalInstalacion; }
            set { _globalInstalacion = value; }
        }

        private static string _globalInstalacionDescripcion = "";
        public static string g_InstalacionDescripcion
        {
            get { return _globalInstalacionDescripcion; }
            set { _globalInstalacionDescripcion = value; }
        }

        private static int _globalInstalacionTurno1 = 0;
        public static int g_instalacionTurno1
        {
            get { return _globalInstalacionTurno1; }
            set { _globalInstalacionTurno1 = value; }
        }

        /// <summary>
        /// Independent of g_instalacionTurno1; the two turno values can hold any ints.
        /// </summary>
        private static int _globalInstalacionTurno2 = 0;
        public static int g_instalacionTurno2
        {
            get { return _globalInstalacionTurno2; }
            set { _globalInstalacionTurno2 = value; }
        }

        private static DateTime _globalFechaReserva;
        public static DateTime g_fechaReserva
        {
            get { return _globalFechaReserva; }
            set { _globalFechaReserva = value; }
        }

        /// <summary>
        /// Stored as text and not as a Color, so any parsing happens where it is read.
        /// </summary>
        private static string _globalInstalacionColor = "";
        public static string g_InstalacionColor
        {
            get { return _globalInstalacionColor; }
            set { _globalInstalacionColor = value; }
        }

        private static int _globalInstalacionDesde = 0;
        public static int g_InstalacionDesde
        {
            get { return _globalInstalacionDesde; }
            set { _globalInstalacionDesde = value; }
        }

        private static int _globalInstalacionHasta = 0;
        public static int g_InstalacionHasta
        {
            get { return _globalInstalacionHasta; }
            set { _globalInstalacionHasta = value; }
        }

        private static int _globalInstalacionDuracion = 0;
        public static int g_InstalacionDuracion
        {
            get { return _globalInstalacionDuracion; }
            set { _globalInstalacionDuracion = value; }
        }

        /// <summary>
        /// The visita values from here on describe one visit at a time. A new visit overwrites
        /// them, and any field not rewritten keeps the previous visit's value.
        /// </summary>
        private static string _globalNombreVisita = "";
        public static string g_nombreVisita
        {
            get { return _globalNombreVisita; }
            set { _globalNombreVisita = value; }
        }

        private static string _globalDatosVisita = "";
        public static string g_datosVisita
        {
            get { return _globalDatosVisita; }
            set { _globalDatosVisita = value; }
        }

        private static string _globalCelular = "";
        public static string g_celular
        {
            get { return _globalCelular; }
            set { _globalCelular = value; }
        }

        /// <summary>
        /// Separate from g_idcont, so the visit's contact id can differ from the current user's.
        /// </summary>
        private static int _globalIdContVisita = 0;
        public static int g_idcontVisita
        {
            get { return _globalIdContVisita; }
            set { _globalIdContVisita = value; }
        }

        private static int _globalestadoVisita = 0;
        public static int g_estadoVisita
        {
            get { return _globalestadoVisita; }
            set { _globalestadoVisita = value; }
        }

        private static int _globalTipoVisita = 0;
        public static int g_tipoVisita
        {
            get { return _globalTipoVisita; }
            set { _globalTipoVisita = value; }
        }

        private static string _globalVisitaCI = "";
        public static string g_visitaCI
        {
            get { return _globalVisitaCI; }
            set { _globalVisitaCI = value; }
        }

        private static string _globalVisitaPlaca = "";
        public static string g_visitaPlaca
        {
            get { return _globalVisitaPlaca; }
            set { _globalVisitaPlaca = value; }
        }

        private static string _globalVisitaMarcaAuto = "";
        public static string g_visitaMarcaAuto
        {
            get { return _globalVisitaMarcaAuto; }
            set { _globalVisitaMarcaAuto = value; }
        }

        private static string _globalVisitaModeloAuto = "";
        public static string g_visitaModeloAuto
        {
            get { return _globalVisitaModeloAuto; }
            set { _globalVisitaModeloAuto = value; }
        }

        private static string _globalVisitaComentarioPorteria = "";
        public static string g_visitaComentarioPorteria
        {
            get { return _globalVisitaComentarioPorteria; }
            set { _globalVisitaComentarioPorteria = value; }
        }

        private static string _globalVisitaMotivo = "";
        public static string g_visitaMotivo
        {
            get { return _globalVisitaMotivo; }
            set { _globalVisitaMotivo = value; }
        }

        /// <summary>
        /// Kept apart from g_visitaDesdeStr, so setting the DateTime does not update the text form,
        /// and the reverse is also true.
        /// </summary>
        private static DateTime _globalFechaVisitaDesde;
        public static DateTime g_fechaVisitaDesde
        {
            get { return _globalFechaVisitaDesde; }
            set { _globalFechaVisitaDesde = value; }
        }

        /// <summary>
        /// Nothing here checks that the end is not before g_fechaVisitaDesde.
        /// </summary>
        private static DateTime _globalFechaVisitaHasta;
        public static DateTime g_fechaVisitaHasta
        {
            get { return _globalFechaVisitaHasta; }
            set { _globalFechaVisitaHasta = value; }
        }

        private static int _globalClaveContactoLocal = 0;
        public static int g_claveContactoLocal
        {
            get { return _globalClaveContactoLocal; }
            set { _globalClaveContactoLocal = value; }
        }

        /// <summary>
        /// Text copy of the start of the visit. It starts as "", while the DateTime form starts at
        /// MinValue.
        /// </summary>
        private static string _globalVisitaDesdeStr = "";
        public static string g_visitaDesdeStr
        {
            get { return _globalVisitaDesdeStr; }
            set { _globalVisitaDesdeStr = value; }
        }

        private static string _globalVisitaHastaStr = "";
        public static string g_visitaHastaStr
        {
            get { return _globalVisitaHastaStr; }
            set { _globalVisitaHastaStr = value; }
        }

        private static string _globalMensaje = "";
        public static string g_Mensaje
        {
            get { return _globalMensaje; }
            set { _globalMensaje = value; }
        }

        /// <summary>
        /// Holds menu text as a plain string. Any match against the mnu_ captions above must use
        /// the exact same text.
        /// </summary>
        private static string _globalOpcionMenu = "";
        public static string g_OpcionMenu
        {
            get { return _globalOpcionMenu; }
            set { _globalOpcionMenu = value; }
        }

        private static string _globalFrm = "";
        public static string g_Frm
        {
            get { return _globalFrm; }
            set { _globalFrm = value; }
        }

        /// <summary>
        /// Starts at 0 and is not constrained here, so 0 or negative values are accepted.
        /// </summary>
        private static int _globalSecondsUpdate = 0;
        public static int g_SecondsUpdate
        {
            get { return _globalSecondsUpdate; }
            set { _globalSecondsUpdate = value; }
        }

        /// <summary>
        /// An int flag separate from g_registroID, which is a string that starts null.
        /// </summary>
        private static int _Registrado = 0;
        public static int g_Registrado
        {
            get { return _Registrado; }
            set { _Registrado = value; }
        }

        private static string _RegistroId;
        public static string g_registroID
        {
            get { return _RegistroId; }
            set { _RegistroId = value; }
        }

        /// <summary>
        /// PascalCase private field and not a property; code outside this class reaches it only
        /// through g_nombreCondominio.
        /// </summary>
        private static string NombreCondominio;
        public static string g_nombreCondominio
        {
            get { return NombreCondominio; }
            set { NombreCondominio = value; }
        }

        private static string NombreTorre;
        public static string g_nombreTorre
        {
            get { return NombreTorre; }
            set { NombreTorre = value; }
        }

        private static int _MisReservas = 0;
        public static int g_misReservas
        {
            get { return _MisReservas; }
            set { _MisReservas = value; }
        }
        /// <summary>
        /// Starts as "" and keeps whatever the last writer assigned; g_globalTopicos is stored
        /// separately.
        /// </summary>
        private static string _globalToken = "";
        public static string g_globaltoken
        {
            get { return _globalToken; }
            set { _globalToken = value; }
        }

        private static string _globalTopicos = "";
        public static string g_globalTopicos
        {
            get { return _globalTopicos; }
            set { _globalTopicos = value; }
        }

        //SISTEMA DE EVALUACION DOCENTE - CENTRO
        private static string Agenda_Codigo;
        /// <summary>
        /// The backing fields in this group use PascalCase names and start null, so each getter
        /// returns null until its setter runs.
        /// </summary>
        public static string g_agd_codigo
        {
            get { return Agenda_Codigo; }
            set { Agenda_Codigo = value; }
        }
        private static string Alm_Registro;
        public static string g_alm_registro
        {
            get { return Alm_Registro; }
            set { Alm_Registro = value; }
        }
        private static string Carrera_Codigo;
        public static string g_crr_codigo
        {
            get { return Carrera_Codigo; }
            set { Carrera_Codigo = value; }
        }
        private static string Carrera_Descripcion;
        public static string g_crr_descripcion
        {
            get { return Carrera_Descripcion; }
            set { Carrera_Descripcion = value; }
        }
        /// <summary>
        /// Independent of g_sem_codigo and of paramSemestre below; three separate places hold
        /// semester data.
        /// </summary>
        private static string Sem_Primera;
        public static string g_sem_primera
        {
            get { return Sem_Primera; }
            set { Sem_Primera = value; }
        }
        private static string Agd_Telf1;
        public static string g_agd_telf1
        {
            get { return Agd_Telf1; }
            set { Agd_Telf1 = value; }
        }
        private static string Agd_Telf2;
        public static string g_agd_telf2
        {
            get { return Agd_Telf2; }
            set { Agd_Telf2 = value; }
        }
        private static string Tstd_Descripcion;
        public static string g_tstd_descripcion
        {
            get { return Tstd_Descripcion; }
            set { Tstd_Descripcion = value; }
        }
        private static string Agd_DocNro;
        public static string g_agd_dodcnro
        {
            get { return Agd_DocNro; }
            set { Agd_DocNro = value; }
        }
        private static string Pns_Codigo;
        public static string g_pns_codigo
        {
            get { return Pns_Codigo; }
            set { Pns_Codigo = value; }
        }
        private static string Mdl_Codigo;
        public static string g_mdl_codigo
        {
            get { return Mdl_Codigo; }
            set { Mdl_Codigo = value; }
        }
        private static string Mdl_Descripcion;
        public static string g_mdl_descripcion
        {
            get { return Mdl_Descripcion; }
            set { Mdl_Descripcion = value; }
        }
        /// <summary>
        /// Starts at 0, which matches none of the r_ transaction codes in the 900s.
        /// </summary>
        private static int _tipoTrx = 0;
        public static int g_tipoTrx
        {
            get { return _tipoTrx; }
            set { _tipoTrx = value; }
        }

        private static string _globalPathDescarga = "";
        public static string g_pathdescarga
        {
            get { return _globalPathDescarga; }
            set { _globalPathDescarga = value; }
        }

        private static int _tipoPerso = 0;
        public static int g_tipoPerso
        {
            get { return _tipoPerso; }
            set { _tipoPerso = value; }
        }

        /// <summary>
        /// An int, while g_agd_codigo is a string, and neither is derived from the other.
        /// </summary>
        private static int Doc_Agenda = 0;
        public static int g_doc_agenda
        {
            get { return Doc_Agenda; }
            set { Doc_Agenda = value; }
        }

        private static string Doc_Nombre;
        public static string g_doc_nombre
        {
            get { return Doc_Nombre; }
            set { Doc_Nombre = value; }
        }

        //App global
        private static string _frmGo = "";
        public static string g_FrmGo
        {
            get { return _frmGo; }
            set { _frmGo = value; }
        }
        //App global
        private static int Cantidad_Consultas = 0;
        /// <summary>
        /// These three counters start at 0 and take whatever values are assigned; nothing here
        /// limits them.
        /// </summary>
        public static int g_Cantidad_Consultas
        {
            get { return Cantidad_Consultas; }
            set { Cantidad_Consultas = value; }
        }
        //App global
        private static int Dias_Avisos = 0;
        public static int g_Dias_Avisos
        {
            get { return Dias_Avisos; }
            set { Dias_Avisos = value; }
        }
        //App global
        private static int Duracion_Consultas = 0;
        public static int g_Duracion_Consultas
        {
            get { return Duracion_Consultas; }
            set { Duracion_Consultas = value; }
        }

        /// <summary>
        /// The two update flags, HD and DT, are separate, so setting one leaves the other
        /// unchanged.
        /// </summary>
        private static bool _gHuboActualizacionHD = false;
        public static bool g_huboActualizacionHD
        {
            get { return _gHuboActualizacionHD; }
            set { _gHuboActualizacionHD = value; }
        }

        /// <summary>
        /// Starts false; like the other flags it stays set until something clears it.
        /// </summary>
        private static bool _gSalir = false;
        public static bool g_salir
        {
            get { return _gSalir; }
            set { _gSalir = value; }
        }

        private static bool _gHuboActualizacionDT = false;
        public static bool g_huboActualizacionDT
        {
            get { return _gHuboActualizacionDT; }
            set { _gHuboActualizacionDT = value; }
        }

        private static bool _gEsActualizacionInterna = false;
        public static bool g_esActualizacionInterna
        {
            get { return _gEsActualizacionInterna; }
            set { _gEsActualizacionInterna = value; }
        }

        private static bool _globalNotificacion = false;
        public static bool g_Notificacion
        {
            get { return _globalNotificacion; }
            set { _globalNotificacion = value; }
        }

        private static string _direccion = "";
        public static string g_direccion
        {
            get { return _direccion; }
            set { _direccion = value; }
        }

        private static bool _gActualizaCelular = false;
        public static bool g_ActualizaCelular
        {
            get { return _gActualizaCelular; }
            set { _gActualizaCelular = value; }
        }

        /// <summary>
        /// Starts false and keeps its value for the whole process unless reassigned.
        /// </summary>
        private static bool _gStudentMode = false;
        public static bool g_StudentMode
        {
            get { return _gStudentMode; }
            set { _gStudentMode = value; }
        }

        #region APP GLOBAL
        /// <summary>
        /// Created when the class is first used. Every reader shares this one instance, so changing
        /// its members is visible everywhere, and assigning a new object replaces it for all later
        /// readers.
        /// </summary>
        public static App.clsSemestre paramSemestre = new App.clsSemestre();
        /// <summary>
        /// Starts as an empty list, so callers can add to it without a null check, unlike
        /// IListaDocs above.
        /// </summary>
        public static List<Cnd_Documentos> ListaDocs = new List<Cnd_Documentos>();
        /// <summary>
        /// A mutable static field, so assigning another color affects every later reader. Because
        /// it is a field, no change notification is raised.
        /// </summary>
        public static Microsoft.Maui.Graphics.Color BackHeaderColumna = Colors.White;
        #endregion

        /// <summary>
        /// A counter that starts at 0, with no upper bound enforced here.
        /// </summary>
        private static int _globalIntentos = 0;
        public static int g_intentos
        {
            get { return _globalIntentos; }
            set { _globalIntentos = value; }
        }

        private static string Sem_codigo;
        public static string g_sem_codigo
        {
            get { return Sem_codigo; }
            set { Sem_codigo = value; }
        }

        private static string Grp_grupo;
        public static string g_grp_grupo
        {
            get { return Grp_grupo; }
            set { Grp_grupo = value; }
        }

        private static string Mat_codigo;
        public static string g_mat_codigo
        {
            get { return Mat_codigo; }
            set { Mat_codigo = value; }
        }

        /// <summary>
        /// Starts false and is shared by every page that reads it.
        /// </summary>
        public static bool mostrarYaProgramadasApp = false;
        
        /// <summary>
        /// The empty collection expression creates an empty ObservableCollection. C# names are
        /// case-sensitive, so fa_CarteleraBIS is a different type from the nested fa_CarteleraBis
        /// below.
        /// </summary>
        public static ObservableCollection<fa_CarteleraBIS> elge = [];

        /// <summary>
        /// Each collection is created once and shared. Clearing or adding raises CollectionChanged
        /// on the same instance. Assigning a new collection to the field raises nothing, because a
        /// static field has no change notification, so anything holding the old instance keeps it.
        /// </summary>
        public static ObservableCollection<clsPlanillaAsistencia> VPlanilla = new();
        public static ObservableCollection<clsPlanillaAsistenciaIOS> VPlanillaIOS = new();
        public static ObservableCollection<PlanillaAsistencia.CabeceraDiasAsistencia> VCabeceras = new();
        public static ObservableCollection<Asistencia_Alumnos_Web_Bloqueos> VCabecerasBloqueos = new();

        /// <summary>
        /// Private to Variables, so code outside this class cannot name it. Every member is a
        /// settable auto-property: Row_ is the only nullable one, the two grp_ counts are the only
        /// ints, and the rest are strings. The module start and end dates are strings, so any
        /// ordering on them is text ordering.
        /// </summary>
        private class fa_CarteleraBis
        {
            public long? Row_ { get; set; }
            public string mdu_codigo { get; set; }
            public string mat_codigo { get; set; }
            public string columna1 { get; set; }
            public string tur_descripcion { get; set; }
            public string grp_grupo { get; set; }
            public int grp_topeinscritos { get; set; }
            public int grp_nroinscritos { get; set; }
            public string estado { get; set; }
            public string mat_equivalente { get; set; }
            public string matdes_condicional { get; set; }
            public string cod_equivalente { get; set; }
            public string tipo { get; set; }
            public string alm_registro { get; set; }
            public string nombres { get; set; }
            public string turno_alumno { get; set; }
            public string crr_descripcion { get; set; }
            public string mdl_codigo { get; set; }
            public string tur_horario { get; set; }
            public string pns_codigo { get; set; }
            public string crr_codigo { get; set; }
            public string mat_anclada { get; set; }
            public string mat_condicional { get; set; }
            public string aul_codigo { get; set; }
            public string mdu_fchInicio { get; set; }
            public string mdu_fchFinal { get; set; }
            public string Bimodular { get; set; }
            public string caracteristica { get; set; }
            public string sem_codigo { get; set; }
        }
    }
}
