namespace VelbeDex.Utiles
{
    /// <summary>
    /// The server root every backend call is built on: OData sets under rutaServidor +
    /// "RestApi/oData/", posts under rutaServidor + "RestApi/Api/".
    /// </summary>
    public static class Variables
    {
        public static string rutaServidor = "http://www.university.example/";
    }
}
