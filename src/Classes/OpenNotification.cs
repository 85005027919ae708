/*
 * Opens the detail screen for one notification picked from a JSON list, choosing the activity by
 * the notification's IdCategoria. The list is parsed into TableItemsNotifications and the
 * requested id is wrapped into the range 1 to the list count. The matching entry is found by its
 * IdNotificacion string. An intent carrying that entry's reference, its read state, the user hash
 * and the whole JSON list is then started on the caller's context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using NorveLio.Models;

namespace NorveLio.Classes
{
	public class OpenNotification : AppCompatActivity
	{
        public OpenNotification() { }
        /// <summary>
        /// codigoCrypt is passed through unchanged as HASHUSER, and jsonNotification is forwarded
        /// whole, so the target screen receives the same list.
        /// </summary>
        public void OpenNotificationAtSlide(string jsonNotification, int idNotification, string codigoCrypt, Android.Content.Context context)
        {
            // If jsonNotification is the JSON literal null, _oArray is null and the Count read
            // below throws.
            List<TableItemsNotifications> _oArray = JsonConvert.DeserializeObject<List<TableItemsNotifications>>(jsonNotification);
            // This empty intent is only a placeholder; each numbered case replaces it before
            // starting, and the default case starts nothing.
            Intent openNotification = new Intent();
            int count = _oArray.Count;
            // These two steps wrap out-of-range ids: with 5 entries, 0 becomes 5 and 6 becomes 1,
            // so stepping past either end lands on the other. With an empty list, 0 stays 0.
            idNotification = idNotification < 1 ? count : idNotification;
            idNotification = idNotification > count ? 1 : idNotification;
            // First throws InvalidOperationException when no entry's IdNotificacion equals the
            // wrapped number as text, for example when the list is empty or the ids do not run
            // from 1 to the count.
            var idNotificationFind = _oArray.Where(arg => arg.IdNotificacion.Equals(idNotification.ToString())).First();

            // An IdCategoria other than "1" to "5" starts no screen.
            switch (idNotificationFind.IdCategoria)
            {
                case "1"://AVISOS
                    openNotification = new Intent(context, typeof(NotificaAvisosScreen));
                    // Every case passes the full JSON list, the chosen IdNotificacion, its Estado as
                    // LEIDO and codigoCrypt. Only the extra key holding Categoria_id_ref differs per screen.
                    openNotification.PutExtra("IDAVISO", idNotificationFind.Categoria_id_ref);
                    // Estado must be an integer string; otherwise int.Parse throws
                    // FormatException, and the same holds in every case.
                    openNotification.PutExtra("LEIDO", int.Parse(idNotificationFind.Estado));
                    openNotification.PutExtra("HASHUSER", codigoCrypt);
                    openNotification.PutExtra("IDNOTIFICACION", idNotificationFind.IdNotificacion);
                    openNotification.PutExtra("LISTNOTIFICACIONES", jsonNotification);
                    context.StartActivity(openNotification);
                    break;
                case "2"://NOTICIAS
                    openNotification = new Intent(context, typeof(NotificaNoticiaScreen));
                    openNotification.PutExtra("IDNOTICIA", idNotificationFind.Categoria_id_ref);
                    openNotification.PutExtra("LEIDO", int.Parse(idNotificationFind.Estado));
                    openNotification.PutExtra("HASHUSER", codigoCrypt);
                    openNotification.PutExtra("IDNOTIFICACION", idNotificationFind.IdNotificacion);
                    openNotification.PutExtra("LISTNOTIFICACIONES", jsonNotification);
                    context.StartActivity(openNotification);
                    break;
                case "3"://APUNTES
                    openNotification = new Intent(context, typeof(NotificaApuntesScreen));
                    openNotification.PutExtra("IDAPUNTE", idNotificationFind.Categoria_id_ref);
                    openNotification.PutExtra("LEIDO", int.Parse(idNotificationFind.Estado));
                    openNotification.PutExtra("IDNOTIFICACION", idNotificationFind.IdNotificacion);
                    openNotification.PutExtra("HASHUSER", codigoCrypt);
                    openNotification.PutExtra("LISTNOTIFICACIONES", jsonNotification);
                    context.StartActivity(openNotification);
                    break;
                case "4"://NOTAS
                    openNotification = new Intent(context, typeof(NotificaNotaScreen));
                    openNotification.PutExtra("IDNOTA", idNotificationFind.Categoria_id_ref);
                    openNotification.PutExtra("LEIDO", int.Parse(idNotificationFind.Estado));
                    openNotification.PutExtra("IDNOTIFICACION", idNotificationFind.IdNotificacion);
                    openNotification.PutExtra("HASHUSER", codigoCrypt);
                    openNotification.PutExtra("LISTNOTIFICACIONES", jsonNotification);
                    context.StartActivity(openNotification);
                    break;
                case "5"://AVISOS VIDEO
                    openNotification = new Intent(context, typeof(NotificaAvisoVideoScreen));
                    openNotification.PutExtra("IDAVISOVIDEO", idNotificationFind.Categoria_id_ref);
                    openNotification.PutExtra("LEIDO", int.Parse(idNotificationFind.Estado));
                    openNotification.PutExtra("IDNOTIFICACION", idNotificationFind.IdNotificacion);
                    openNotification.PutExtra("HASHUSER", codigoCrypt);
                    openNotification.PutExtra("LISTNOTIFICACIONES", jsonNotification);
                    context.StartActivity(openNotification);
                    break;
                default:
                    break;
            }
        }
    }
}
