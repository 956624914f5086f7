/*
 * Handles the AdOrgani table of people per site, the Cnd_Condominios site table and the Temporal
 * table, all in the Variables.g_pathMaster database through one connection opened in the
 * constructor and closed only by Cerrar_Conexion. Login state lives in AdOrgani.ingresos as the
 * text '1' or '0': the Upd_*Login methods set it by email and site, and AdOrganiEstaLogeado reads
 * back the rows marked '1'. Most queries consider only rows with estado=0, and several treat a
 * site or tower id of 0 as all sites or as the current Variables.g_condo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using VelbeDex.Datos.Tablas;


namespace VelbeDex
{
    public class Glb_AdOrganiCRUD
    {
        SQLiteConnection _sqlconnection;
        public Glb_AdOrganiCRUD()
        {
            _sqlconnection = new SQLiteConnection(Variables.g_pathMaster, storeDateTimeAsTicks: true);
        }

        public void Cerrar_Conexion()
        {
            // This instance has no way to reopen the connection, so later calls on it use the
            // closed one.
            _sqlconnection.Close();
        }

        public IEnumerable<AdOrgani> Get_Condominio(string correo)
        {

            // One row per active entry with this email, so a person registered at several sites
            // gets several rows; only the listed columns are filled.
            return _sqlconnection.Query<AdOrgani>("select idCont, Nombre, Tperso, idcondominio, tipo from AdOrgani where estado=0 and email=?", correo);


        }

        public IEnumerable<AdOrgani> Get_NombreCompleto(int idcondo, int idcont)
        {

            // Only Nombre is filled; the sequence is empty when the person is not active at that
            // site.
            return _sqlconnection.Query<AdOrgani>("select  Nombre from AdOrgani where estado=0 and idcondominio=" + idcondo.ToString() + " and idcont=" + idcont.ToString());


        }




        public IEnumerable<AdOrgani> Get_Empleados(int condo)
        {
            // Active rows of tipo 3 at site condo, with just idCont, Nombre and Tperso filled.
            return _sqlconnection.Query<AdOrgani>("select idCont, Nombre, Tperso from AdOrgani where tipo =3  and estado=0 and idcondominio=" + condo.ToString()+ "");
        }


        public IEnumerable<AdOrgani> Get_Tabla()
        {
            try
            {
                // Active rows of every site, three columns each.
                return _sqlconnection.Query<AdOrgani>("select idCont, Nombre, Tperso from AdOrgani where estado=0 ");
            }
            catch (Exception )
            {
                return _sqlconnection.Query<AdOrgani>("select idCont, Nombre, Tperso from AdOrgani where estado=0 ");
            }
            
        }


        public IEnumerable<AdOrgani> Get_Direccion(int idCont, int condo=0)
        {
            // Example: Get_Direccion(15) queries idcondominio = Variables.g_condo, while
            // Get_Direccion(15, 4) queries site 4; a site id of 0 cannot itself be requested.
            if (condo==0)
            {
                condo = Variables.g_condo;
            }

            string s= "select idCont, Nombre,Torre,Piso, Dpto from AdOrgani where estado=0 and  idcont=" + idCont.ToString() + " and idcondominio=" + condo.ToString();
                return _sqlconnection.Query<AdOrgani>(s);
        }


        public IEnumerable<AdOrgani> Get_Nombre()
        {
            // Every row of every site, including rows whose estado is not 0.
            return _sqlconnection.Table<AdOrgani>().Select(t => t).ToList();
        }

        /// <summary>
        /// SELECCIONA LOS DATOS DE UN USUARIO POR EMAIL
        /// </summary>
        public IEnumerable<AdOrgani> Get_DataXEmail(string correo, int condo)
        {
            // Both email and site are bound to ? markers; tperso appears twice in the column list
            // and fills the same property.
            return _sqlconnection.Query<AdOrgani>("select idCont, Nombre, Torre,Piso, Dpto,tperso, ingresos, idcondominio,email,tipo,tperso from AdOrgani where estado=0 and email=? and idcondominio=?", correo, condo);
        }

        /// <summary>
        /// SELECCIONA SI EL USUARIO ES ADMINISTRADOR
        /// </summary>
        public IEnumerable<adOrganiTipo> Get_EsAdmin(int idcont, int condo)
        {
            // Only Tipo is selected into adOrganiTipo; the sequence is empty when the person is
            // not active at that site.
            return _sqlconnection.Query<adOrganiTipo>("select Tipo from AdOrgani where estado=0 and idcont=? and idcondominio=?", idcont, condo);
        }
        /// <summary>
        /// ACTUALIZA A LOS USUARIOS MARCÁNDOLOS COMO INGRESADOS, ESTO NOS SIRVE PARA DETECTAR LOS USUARIOS QUE ESTAN LOGUEADOS EN EL CELULAR
        /// </summary>
        public void Upd_AdOrganiIngresoLogin(string correo,int idcondominio=0)
        {
            string comando = "";
            // idcondominio 0 marks the email as logged in at every site where it is active; any
            // other value limits the update to that site.
            if (idcondominio==0)
            {
                comando = "update adOrgani set ingresos = '1' where estado=0 and email =?";
                // correo is the only bound parameter; the site id is concatenated into the text.
                _sqlconnection.Execute(comando, correo);
            }
            else
            {
                comando = "update adOrgani set ingresos = '1' where estado=0 and email =? and idcondominio = '" + idcondominio.ToString() + "'";
                _sqlconnection.Execute(comando, correo);
            }
            
        }

        /// <summary>
        /// ACTUALIZA A LOS USUARIOS MARCÁNDOLOS COMO NO INGRESADOS, ESTO NOS SIRVE PARA DETECTAR LOS USUARIOS QUE ESTAN LOGUEADOS EN EL CELULAR
        /// </summary>
        public void Upd_AdOrganiEgresoLogin(string correo, int idcondominio)
        {
            // Clears the flag for one site only; the same person stays marked at other sites.
            string comando = "update adOrgani set ingresos = '0' where estado=0 and email =? and idcondominio = '" + idcondominio.ToString() + "'";
            _sqlconnection.Execute(comando, correo);
        }

        


        /// <summary>
        /// ACTUALIZA A LOS USUARIOS TEMPORAL MARCÁNDOLOS CON EL NUEVO ID DE TOKEN, ESTO NOS SIRVE PARA DETECTAR LOS USUARIOS QUE ESTAN LOGUEADOS EN EL CELULAR
        /// </summary>
        public void Upd_AdTemporalRegistroID(string correo, int idcondominio, string registro)
        {
            // Values bind in the order of the ? markers: registro to idregistro first, then correo
            // to email.
            string comando = "update temporal set idregistro=? where  email =? and idcondominio = " + idcondominio.ToString() + "";
            _sqlconnection.Execute(comando, registro, correo);
        }


        /// <summary>
        /// ACTUALIZA A LOS USUARIOS TEMPORAL CON LOS PERMISOS DE ALMACENAMIENTO Y CÁMARA
        /// </summary>
        public void Upd_AdTemporalPermisos(string correo, int idcondominio, int almacenamiento, int camara)
        {
            // Both permission values are written into the SQL text as integers; for example 1 and
            // 0 give Almacenamiento=1, Camara=0 for that email and site.
            string comando = "update temporal set Almacenamiento=" + almacenamiento.ToString()+ ", Camara=" + camara.ToString() + "  where  email =? and idcondominio = " + idcondominio.ToString() + "";
            _sqlconnection.Execute(comando, correo);
        }


        /// <summary>
        /// ACTUALIZA A LOS USUARIOS MARCÁNDOLOS COMO NO INGRESADOS, ESTO NOS SIRVE PARA DETECTAR LOS USUARIOS QUE ESTAN LOGUEADOS EN EL CELULAR
        /// </summary>
        public void Upd_AdOrganiIngresoLoginOut(string correo, int idcondominio)
        {
            // Same effect as Upd_AdOrganiEgresoLogin, with the site id unquoted.
            string comando = "update adOrgani set ingresos='0' where estado=0 and email=? and idcondominio="+idcondominio.ToString();
            _sqlconnection.Execute(comando, correo);
        }


        public void BorrarAdOrgani()
        {
            // Deletes every AdOrgani row of every site, whatever its estado.
            string comando = "delete from  adOrgani ";
            _sqlconnection.Execute(comando);
        }

        public void BorrarCondominio()
        {
            // Deletes every Cnd_Condominios row of every site.
            string comando = "delete from  cnd_Condominios ";
            _sqlconnection.Execute(comando);
        }

        public IEnumerable<AdOrgani> AdOrganiEstaLogeado(string correo, int condo=0)
        {
            string comando = "";
            // Filters only on estado, ingresos and optionally site, so with condo 0 every active
            // row marked '1' at any site is returned.
            if(condo==0)
                comando = "select idCont, Nombre, Torre,Piso, Dpto,tperso, ingresos, idcondominio,activid1,email, activid2 from adOrgani where estado=0 and ingresos='1' ";
            else
                comando = "select idCont, Nombre, Torre,Piso, Dpto,tperso, ingresos, idcondominio,activid1,email, activid2 from adOrgani where estado=0 and ingresos='1' and idcondominio=" + condo.ToString();

            return _sqlconnection.Query<AdOrgani>(comando);
        }

        public IEnumerable<AdOrgani> AdOrganiEstaRegistrado(string correo, int condo=0)
        {
            string comando;
            // Email is bound; with condo 0 every site is searched, so a person at two sites yields
            // two rows.
            if (condo == 0)
                comando = "select idCont, Nombre, Torre,Piso, Dpto,tperso, ingresos, idcondominio,activid1,activid2 from adOrgani where estado=0 and email=?";
            else
                comando = "select idCont, Nombre, Torre,Piso, Dpto,tperso, ingresos, idcondominio,activid1,activid2 from adOrgani where estado=0 and email=? and idcondominio=" + condo.ToString();
            return _sqlconnection.Query<AdOrgani>(comando, correo);
        }


        public void EjecutarComando_Temporal(string comando)
        {
            try
            {
                // Every exception is caught and written to the console, so callers cannot tell
                // from this method whether the command succeeded.
                _sqlconnection.Execute(comando);
                Console.WriteLine("Comando ejecutado correctamente.");
            }
            catch (SQLiteException ex) when (ex.Result == SQLite3.Result.Error)
            {
                // Exception filters are tried top to bottom; a SQLiteException whose Result
                // matches none of these codes passes them all and reaches the final catch
                // (Exception).
                Console.WriteLine($"Error general de SQLite: {ex.Message}");
            }
            catch (SQLiteException ex) when (ex.Result == SQLite3.Result.Constraint)
            {
                Console.WriteLine($"Violación de restricción: {ex.Message}");
            }
            catch (SQLiteException ex) when (ex.Result == SQLite3.Result.NotFound)
            {
                Console.WriteLine($"Tabla o columna no encontrada: {ex.Message}");
            }
            catch (SQLiteException ex) when (ex.Result == SQLite3.Result.Full)
            {
                Console.WriteLine($"La base de datos está llena: {ex.Message}");
            }
            catch (SQLiteException ex) when (ex.Result == SQLite3.Result.Busy)
            {
                Console.WriteLine($"La base de datos está ocupada: {ex.Message}");
            }
            catch (SQLiteException ex) when (ex.Result == SQLite3.Result.Misuse)
            {
                Console.WriteLine($"Uso incorrecto de SQLite: {ex.Message}");
            }
            catch (ArgumentNullException ex)
            {
                Console.WriteLine($"El comando es nulo: {ex.Message}");
            }
            catch (InvalidOperationException ex)
            {
                Console.WriteLine($"Operación inválida: {ex.Message}");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error inesperado: {ex.Message}");
            }
            finally
            {
                // Runs after success and after every caught exception alike.
                Console.WriteLine("Finalizando la operación de inserción.");
            }
            

        }





        public void EjecutarComando_Temporal0(string comando)
        {
           
                // Any exception from Execute propagates to the caller, unlike
                // EjecutarComando_Temporal.
                _sqlconnection.Execute(comando);
            

        }


        public IEnumerable<Temporal> Get_Temporal()
        {

            // Every Temporal row, with no site or estado filter.
            return _sqlconnection.Query<Temporal>("select * from Temporal ");
        }

        public IEnumerable<Cnd_Condominios> Get_Condominios(int condo, int idtorre=0)
        {
            
            // idtorre 0 returns every tower row of the site; any other value narrows to that
            // tower.
            if(idtorre == 0)
            {
                return _sqlconnection.Query<Cnd_Condominios>("select * from Cnd_Condominios where estado=0 and idcondominio=" + condo.ToString()+ "");

            }
            else
            {
                return _sqlconnection.Query<Cnd_Condominios>("select * from Cnd_Condominios where estado=0 and idcondominio=" + condo.ToString() + " and idtorre=" +idtorre.ToString());
                
            }
            
        }


        public void Add_Condominio(Cnd_Condominios condo)
        {
            try
            {
                // Insert errors reach the caller as the original SQLiteException.
                _sqlconnection.Insert(condo);
            }
            catch (SQLiteException)
            {
                throw;
            }
        }


        public void Add_AdOrgani(AdOrgani syncro)
        {
            try
            {
                // As in Add_Condominio, the insert's SQLiteException reaches the caller unchanged.
                _sqlconnection.Insert(syncro);
            }
            catch (SQLiteException)
            {
                throw;
            }
        }
    }
}
