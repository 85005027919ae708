/*
 * Wraps form-posted web service calls that fetch records for one user as JSON and turn them into
 * model objects. The constructor stores the user hash and builds every endpoint URL from
 * Vars.s_URLWS. Each fetch method posts that hash as "codigo", plus an id or count where needed.
 * It then blocks on LLamadaWebServiceParam for the response text and parses it with
 * DataContractJsonSerializer. Single-record lookups return the first array element and list calls
 * return the whole list. Most of them return null on an empty array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using NorveLio.Models;
using ModernHttpClient;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Net.Http.Headers;
using System.Net.Http;

namespace NorveLio.Security
{
    public class LlamadasWS
    {

        /// <summary>
        /// Sent as the "codigo" form field by every fetch method; it is set once by the constructor
        /// and never changed here.
        /// </summary>
        string sUsuarioHash = string.Empty;
        /// <summary>
        /// Each URL field stays empty until the constructor joins Vars.s_URLWS with a fixed path.
        /// </summary>
        string urlApuntes = string.Empty;
        string urlApunteSel = string.Empty;
        string urlnoticias = string.Empty;
        string urlasistencia = string.Empty;
        string urlnotas = string.Empty;
        string urlnotaSel = string.Empty;
        string urlexamenes = string.Empty;
        string urlcantnotificaciones = string.Empty;
        string urlAvisoSel = string.Empty;
        string urlNoticiaSel = string.Empty;
        string urlNotificaciones = string.Empty;
        string urlNoLeido = string.Empty;
        string urlCant = string.Empty;
        string urlAvisoVidSel = string.Empty;
        string urlLogin = string.Empty;

        /// <summary>
        /// The hash is stored exactly as given, with no check for null or empty, so it must already
        /// be the value the service expects.
        /// </summary>
        public LlamadasWS(string slUHash)
        {
            sUsuarioHash = slUHash;
            urlApuntes = Vars.s_URLWS + "/WSUBOAppMovilApuntes";
            urlApunteSel = Vars.s_URLWS + "/WSUBOAppMovilApunteSel";
            urlnoticias = Vars.s_URLWS + "/WSUBOAppMovilNoticias";
            urlNotificaciones = Vars.s_URLWS + "/WSUBOAppMovilNotificacion";
            urlNoticiaSel = Vars.s_URLWS + "/WSUBOAppMovilNoticiaSel";
            urlasistencia = Vars.s_URLWS + "/WSUBOAppMovilAsistenciaRes";
            urlnotas = Vars.s_URLWS + "/WSUBOAppMovilNotasRes";
            urlnotaSel = Vars.s_URLWS + "/WSUBOAppMovilNotaSel";
            urlexamenes = Vars.s_URLWS + "/WSUBOAppMovilExamenes";
            urlcantnotificaciones = Vars.s_URLWS + "/WSUBOAppMovilNotificacionCantidad";
            urlAvisoSel = Vars.s_URLWS + "/WSUBOAppMovilAvisoSel";
            urlNoLeido = Vars.s_URLWS + "/WSUBOAppMovilNotificacionLeido";
            urlCant = Vars.s_URLWS + "/WSUBOAppMovilNotificacionLeer";
            urlAvisoVidSel = Vars.s_URLWS + "/WSUBOAppMovilAvisoVidSel";
            urlLogin = Vars.s_URLWS + "/WSUBOAppMovilLogin";
        }

        /// <summary>
        /// Posts the hash and the id as "idnoticia" and expects a JSON array whose date fields use
        /// the yyyy-MM-dd pattern. Returns the first element, ignores any extra ones, and returns
        /// null when the array is empty.
        /// </summary>
        public TableItemsNotificaNoticias NoticiaSelId(string slIdNoticia)
        {
            FormUrlEncodedContent postData = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("codigo", sUsuarioHash),
                        new KeyValuePair<string, string>("idnoticia", slIdNoticia)
                });

            try
            {
                // Result blocks the calling thread until the POST and the body read have both
                // finished.
                string jsonString = LLamadaWebServiceParam(urlNoticiaSel, postData).Result;
                // The top-level type is a list, so the reply must be a JSON array even though only
                // one record is wanted.
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(List<TableItemsNotificaNoticias>), new DataContractJsonSerializerSettings { DateTimeFormat = new System.Runtime.Serialization.DateTimeFormat("yyyy-MM-dd") });
                var streamApunte = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
                List<TableItemsNotificaNoticias> oNoticia = (List<TableItemsNotificaNoticias>)serializer.ReadObject(streamApunte);
                if (oNoticia.Count < 1)
                    return null;
                return oNoticia[0];
            }
            catch (Exception ex)
            {
                // Any failure, whether from the HTTP call or from JSON that does not fit the
                // model, reaches the caller as a plain Exception with only the original message.
                // The original type and stack trace are not kept.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Same single-record lookup as NoticiaSelId against urlAvisoSel, with the id sent as
        /// "idnotificacion".
        /// </summary>
        public TableItemsNotificaAvisos AvisoSelId(string slIdAviso)
        {
            FormUrlEncodedContent postData = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("codigo", sUsuarioHash),
                        new KeyValuePair<string, string>("idnotificacion", slIdAviso)
                });

            try
            {
                string jsonString = LLamadaWebServiceParam(urlAvisoSel, postData).Result;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(List<TableItemsNotificaAvisos>), new DataContractJsonSerializerSettings { DateTimeFormat = new System.Runtime.Serialization.DateTimeFormat("yyyy-MM-dd") });
                var streamApunte = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
                List<TableItemsNotificaAvisos> oAviso = (List<TableItemsNotificaAvisos>)serializer.ReadObject(streamApunte);
                if (oAviso.Count < 1)
                    return null;
                return oAviso[0];
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Same single-record lookup against urlAvisoVidSel, with the id sent as "idAvisoVidSel".
        /// </summary>
        public TableItemsNotificaAvisoVideo AvisoVideoSelId(string slIdAvisoVideo)
        {
            FormUrlEncodedContent postData = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("codigo", sUsuarioHash),
                        new KeyValuePair<string, string>("idAvisoVidSel", slIdAvisoVideo)
                });

            try
            {
                string jsonString = LLamadaWebServiceParam(urlAvisoVidSel, postData).Result;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(List<TableItemsNotificaAvisoVideo>), new DataContractJsonSerializerSettings { DateTimeFormat = new System.Runtime.Serialization.DateTimeFormat("yyyy-MM-dd") });
                var streamApunte = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
                List<TableItemsNotificaAvisoVideo> oAviso = (List<TableItemsNotificaAvisoVideo>)serializer.ReadObject(streamApunte);
                if (oAviso.Count < 1)
                    return null;
                return oAviso[0];
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Same single-record lookup with the id sent as "idapunte". The result type is the same
        /// one Apuntes returns in its second list.
        /// </summary>
        public TableItemsNotificaApuntes ApunteSelId(string slIdApunte)
        {
            FormUrlEncodedContent postData = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("codigo", sUsuarioHash),
                        new KeyValuePair<string, string>("idapunte", slIdApunte)
                });

            try
            {
                string jsonString = LLamadaWebServiceParam(urlApunteSel, postData).Result;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(List<TableItemsNotificaApuntes>), new DataContractJsonSerializerSettings { DateTimeFormat = new System.Runtime.Serialization.DateTimeFormat("yyyy-MM-dd") });
                var streamApunte = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
                List<TableItemsNotificaApuntes> oApunte = (List<TableItemsNotificaApuntes>)serializer.ReadObject(streamApunte);
                if (oApunte.Count < 1)
                    return null;
                return oApunte[0];
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Same single-record lookup against urlnotaSel, with the id sent as "idnota".
        /// </summary>
        public TableItemsNotificaNotas NotaSelId(string slIdNota)
        {
            FormUrlEncodedContent postData = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("codigo", sUsuarioHash),
                        new KeyValuePair<string, string>("idnota", slIdNota)
                });

            try
            {
               string jsonString = LLamadaWebServiceParam(urlnotaSel, postData).Result;
                 DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(List<TableItemsNotificaNotas>), new DataContractJsonSerializerSettings { DateTimeFormat = new System.Runtime.Serialization.DateTimeFormat("yyyy-MM-dd") });
                var streamApunte = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
                List<TableItemsNotificaNotas> oNota = (List<TableItemsNotificaNotas>)serializer.ReadObject(streamApunte);
                if (oNota.Count < 1)
                    return null;
                return oNota[0];
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Posts only the hash and returns the first element of the reply. There is no empty check
        /// and no date pattern here, so an empty array makes the indexer throw. The caller then
        /// gets a plain Exception rather than null.
        /// </summary>
        public TableItemNotificacionesLeer NotificacionesNoLeidas()
        {
            FormUrlEncodedContent postData = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("codigo", sUsuarioHash)
                });

            try
            {
                string jsonString = LLamadaWebServiceParam(urlNoLeido, postData).Result;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(List<TableItemNotificacionesLeer>));
                var streamApunte = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
                List<TableItemNotificacionesLeer> oNotificaciones = (List<TableItemNotificacionesLeer>)serializer.ReadObject(streamApunte);
                
                return oNotificaciones[0];
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Posts only the hash and returns the first user record. An empty array gives null, while
        /// transport or parse failures throw, so callers can tell the two cases apart.
        /// </summary>
        public TableItemsUsuario Login()
        {
            FormUrlEncodedContent postData = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("codigo", sUsuarioHash)
                });

            try
            {
                string jsonString = LLamadaWebServiceParam(urlLogin, postData).Result;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(List<TableItemsUsuario>));
                var streamApunte = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
                List<TableItemsUsuario> oUsuario = (List<TableItemsUsuario>)serializer.ReadObject(streamApunte);

                if (oUsuario.Count < 1)
                    return null;

                return oUsuario[0];
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns the first count record, or null on an empty array. No settings are passed, so
        /// any date fields would use the serializer's default format.
        /// </summary>
        public  CantidadNotificaciones CantidadNotificaciones()
        {

            FormUrlEncodedContent postData = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("codigo", sUsuarioHash)
                });

            try
            {
                string jsonString = LLamadaWebServiceParam(urlcantnotificaciones, postData).Result;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(List<CantidadNotificaciones>));
                var streamApunte = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
                List<CantidadNotificaciones> oCant = (List<CantidadNotificaciones>)serializer.ReadObject(streamApunte);

                if (oCant.Count < 1)
                    return null;


                return oCant[0];
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Sends the amount as "cantidad" in its decimal string form, so 20 becomes "20". Returns
        /// every element the service sends back, because nothing here limits the list to that
        /// amount; an empty array gives null.
        /// </summary>
        public List<TableItemsNotifications> Notificaciones(int snCantidad)
        {
         
            FormUrlEncodedContent postData = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("codigo", sUsuarioHash),
                        new KeyValuePair<string, string>("cantidad", snCantidad.ToString())
                });

            try
            {
                string jsonString = LLamadaWebServiceParam(urlNotificaciones, postData).Result;
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(List<TableItemsNotifications>), new DataContractJsonSerializerSettings { DateTimeFormat = new System.Runtime.Serialization.DateTimeFormat("yyyy-MM-dd") });
                var streamApunte = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
                List<TableItemsNotifications> oNotificaciones = (List<TableItemsNotifications>)serializer.ReadObject(streamApunte);
                if (oNotificaciones.Count < 1)
                    return null;
                return oNotificaciones;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Expects one reply that holds two JSON arrays inside an outer array. The first is parsed
        /// as TableItemsCursosApuntes and the second as TableItemsNotificaApuntes, and both are
        /// returned together in an AuxilarCursosApuntes.
        /// </summary>
        public AuxilarCursosApuntes Apuntes()
        {
        
            // The date pattern is set on these settings only after the reply arrives, and both
            // serializers below then share it.
            DataContractJsonSerializerSettings settings = new DataContractJsonSerializerSettings();

            FormUrlEncodedContent postData = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("codigo", sUsuarioHash)
                });

            try
            {
                string jsonString = LLamadaWebServiceParam(urlApuntes, postData).Result;

                // Splits the outer array by plain text replacement. "[[{A}],[{B}]]" becomes
                // "{A}|{B}" after these three replaces. An empty first list also works:
                // "[[],[{B}]]" becomes "|{B}", which splits into "" and "{B}".
                jsonString = jsonString.Replace("],[", "|");
                jsonString = jsonString.Replace("[[", "");
                jsonString = jsonString.Replace("]]", "");

                // The split works only if "|", "],[", "[[" and "]]" appear at the list boundary
                // and nowhere inside item text. A reply that yields fewer than two parts makes
                // listasJson[1] throw.
                string[] listasJson = jsonString.Split('|');

                // Rewrapping turns "" into "[]" and "{A}" into "[{A}]", so each part parses as a
                // standalone JSON array.
                listasJson[0] = "[" + listasJson[0] + "]";
                listasJson[1] = "[" + listasJson[1] + "]";

                // Both lists use the dd-MM-yyyy HH:mm pattern, unlike the yyyy-MM-dd used by the
                // single-record lookups.
                settings.DateTimeFormat = new System.Runtime.Serialization.DateTimeFormat("dd-MM-yyyy HH:mm");
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(List<TableItemsCursosApuntes>), settings);
                var streamApunte = new MemoryStream(Encoding.UTF8.GetBytes(listasJson[0]));
                List<TableItemsCursosApuntes> oCursos = (List<TableItemsCursosApuntes>)serializer.ReadObject(streamApunte);

                serializer = new DataContractJsonSerializer(typeof(List<TableItemsNotificaApuntes>), settings);
                streamApunte = new MemoryStream(Encoding.UTF8.GetBytes(listasJson[1]));
                List<TableItemsNotificaApuntes> oApuntes = (List<TableItemsNotificaApuntes>)serializer.ReadObject(streamApunte);

                AuxilarCursosApuntes auxapunte = new AuxilarCursosApuntes();
                auxapunte.Apuntes = oApuntes;
                auxapunte.Cursos = oCursos;
                // The result object is filled first but is returned only when both lists have
                // items. If either list is empty, the whole result is null and the other list is
                // discarded.
                if (oCursos.Count < 1 || oApuntes.Count < 1)
                    return null;
                return auxapunte;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Posts the hash and returns the full list of TableItemMark records, with dates in
        /// dd-MM-yyyy HH:mm, or null when the array is empty.
        /// </summary>
        public List<TableItemMark> Notas()
        {
        
            DataContractJsonSerializerSettings settings = new DataContractJsonSerializerSettings();

            FormUrlEncodedContent postData = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("codigo", sUsuarioHash)
                });

            try
            {
                string jsonString = LLamadaWebServiceParam(urlnotas, postData).Result;
                settings.DateTimeFormat = new System.Runtime.Serialization.DateTimeFormat("dd-MM-yyyy HH:mm");
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(List<TableItemMark>), settings);
                var streamApunte = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
                List<TableItemMark> oNotas = (List<TableItemMark>)serializer.ReadObject(streamApunte);
                if (oNotas.Count < 1)
                    return null;
                return oNotas;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
        
        /// <summary>
        /// Same list pattern and date format as Notas, against urlexamenes.
        /// </summary>
        public List<TableItemsExam> Examenes()
        {

            DataContractJsonSerializerSettings settings = new DataContractJsonSerializerSettings();

            FormUrlEncodedContent postData = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("codigo", sUsuarioHash)
                });

            try
            {
                string jsonString = LLamadaWebServiceParam(urlexamenes, postData).Result;
                settings.DateTimeFormat = new System.Runtime.Serialization.DateTimeFormat("dd-MM-yyyy HH:mm");
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(List<TableItemsExam>), settings);
                var streamApunte = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
                List<TableItemsExam> oExamenes = (List<TableItemsExam>)serializer.ReadObject(streamApunte);
                if (oExamenes.Count < 1)
                    return null;
                return oExamenes;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
  
        /// <summary>
        /// Same list pattern and date format as Notas, against urlasistencia.
        /// </summary>
        public List<TableItemAssitance> Asistencia()
        {
          
            DataContractJsonSerializerSettings settings = new DataContractJsonSerializerSettings();

            FormUrlEncodedContent postData = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("codigo", sUsuarioHash)
                });

            try
            {
                string jsonString = LLamadaWebServiceParam(urlasistencia, postData).Result;
                settings.DateTimeFormat = new System.Runtime.Serialization.DateTimeFormat("dd-MM-yyyy HH:mm");
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(List<TableItemAssitance>), settings);
                var streamApunte = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
                List<TableItemAssitance> aAsistencia = (List<TableItemAssitance>)serializer.ReadObject(streamApunte);
                if (aAsistencia.Count < 1)
                    return null;
                return aAsistencia;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Same list pattern as Notas, except that any failure from the POST through parsing is
        /// caught and turned into null. A null here therefore means either an empty array or an
        /// error.
        /// </summary>
        public List<TableItemsNewsTitles> Noticias()
        {

            DataContractJsonSerializerSettings settings = new DataContractJsonSerializerSettings();

            FormUrlEncodedContent postData = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("codigo", sUsuarioHash)});

            try
            {
                string jsonString = LLamadaWebServiceParam(urlnoticias, postData).Result;
                settings.DateTimeFormat = new System.Runtime.Serialization.DateTimeFormat("dd-MM-yyyy HH:mm");

                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(List<TableItemsNewsTitles>), settings);
                var streamNoticias = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
                List<TableItemsNewsTitles> aNoticias = (List<TableItemsNewsTitles>)serializer.ReadObject(streamNoticias);
                if (aNoticias.Count < 1)
                    return null;
                return aNoticias;
                }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// Creates a new HttpClient on the native handler for each call, posts the form and returns
        /// the body text. The method is async but has no await, so it runs to the end on the
        /// caller's thread and returns a finished task. Callers here read that task through Result.
        /// </summary>
        public async Task<string> LLamadaWebServiceParam(string sURL, FormUrlEncodedContent oParam)
        {
            HttpClient client = new HttpClient(new NativeMessageHandler());
            client.DefaultRequestHeaders.Add("Accept", "application/x-www-form-urlencoded");
            
            try
            {
                // The status code is not checked, so the body of an error response is returned
                // like any other and goes on to the caller's deserializer.
                HttpResponseMessage response = client.PostAsync(sURL,oParam).Result;
                // The body is read as text, whatever content type the response declares.
                string jsonString = response.Content.ReadAsStringAsync().Result;
                return jsonString;
            }
            catch (Exception)
            {
                // throw; rethrows with the original stack trace intact. The wrapping into a plain
                // Exception happens in the fetch methods.
                throw;
            }
        }


    }
}
