/*
 * Maps a file to a MIME type for opening it and to a drawable icon id for showing it, in a class
 * derived from OptionMenu whose context starts activities. Setting Nomarchivo splits the path into
 * the bare file name and its extension, which TipoAplicacion then reads, so a name or an Extension
 * must be set before asking for the MIME type. IdImagenArchivo works separately on an extension
 * passed without a dot.
 */
using System.IO;
using Android.App;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace NorveLio.Utilidades
{
    public class Archivo : OptionMenu
    {
        // Fields here
        string _nomarchivo;
        string _extension;

        /// <summary>
        /// nombre del archivo, le inicíaliza la extensión
        /// </summary>
        public string Nomarchivo
        {
            get { return _nomarchivo; }
            set
            {
                // Path.GetExtension keeps the leading dot, so "docs/Guia.PDF" gives extension
                // ".PDF" and file name "Guia.PDF"; a name without a dot gives an empty extension.
                _extension = Path.GetExtension(value);
                _nomarchivo = Path.GetFileName(value);
            }
        }

        /// <summary>
        /// extension del archivo, en caso de que este vacio
        /// </summary>
        public string Extension
        {
            get { return _extension; }
            set { _extension = value; }
        }

        /// <summary>
        /// Inicializa el nombre y la extensión vacíos.
        /// </summary>
        public Archivo()
        {
            init();
        }

        private void init()
        {
            _nomarchivo = string.Empty;
            _extension = string.Empty;
        }

        /// <summary>
        /// devuelve el tipo de aplicación (MIME) correspondiente a la extensión
        /// </summary>
        /// <returns></returns>
        public string TipoAplicacion()
        {
            string stipo;

            // An empty extension throws here, which happens when Nomarchivo was never set or was
            // given a name without a dot.
            if (_extension == "")
                throw new System.Exception("La propiedad nombre de archivo o extensión no esta inicializada");

            switch (Extension.ToUpper())
            {
                case ".DOC":
                case ".DOCX":
                    stipo = "application/msword";
                    break;
                case ".PDF":
                    stipo = "application/pdf";
                    break;
                case ".XLS":
                case ".XLSX":
                    stipo = "application/vnd.ms-excel";
                    break;
                case ".JPG":
                case ".JPEG":
                    stipo = "image/jpeg";
                    break;
                case ".PNG":
                    stipo = "image/png";
                    break;
                default:
                    stipo = "*/*";
                    break;
            }
            return stipo;
        }
        /// <summary>
        /// Devuelve el id de la imagen según la extensión del archivo.
        /// </summary>
        /// <param name="tipoExtencion"></param>
        /// <returns></returns>
        public int IdImagenArchivo(string tipoExtencion)
        {
            int rtn = 0;
            int archivoPDF = Resource.Drawable.srcpdf96;
            int archivoWord = Resource.Drawable.srcWord96;
            int archivoPower = Resource.Drawable.srcpowerpoint96;
            int archivoExcel = Resource.Drawable.srcexcel96;
            int archivoZip = Resource.Drawable.srcrar96;
            int archivoDefault = Resource.Drawable.srcdefecto96;

            // Cases here have no dot, unlike TipoAplicacion, so ".pdf" reaches the default icon
            // while "pdf" gives the PDF one; a null argument throws at ToUpper.
            switch (tipoExtencion.ToUpper())
            {
                case "PDF":
                    rtn = archivoPDF;
                    break;
                case "DOC":
                    rtn = archivoWord;
                    break;
                case "DOCX":
                    rtn = archivoWord;
                    break;
                case "PPT":
                    rtn = archivoPower;
                    break;
                case "PPTX":
                    rtn = archivoPower;
                    break;
                case "XLS":
                    rtn = archivoExcel;
                    break;
                case "XLSX":
                    rtn = archivoExcel;
                    break;
                case "ZIP":
                    rtn = archivoZip;
                    break;
                case "RAR":
                    rtn = archivoZip;
                    break;
                default:
                    rtn = archivoDefault;
                    break;
            }
            return rtn;
        }

        /// <summary>
        /// Regresa al hacer clic hacia atrás.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public new bool OptionsItemMenuSelected(IMenuItem item)
        {
            // Declared with new, so this hides rather than overrides the base member and is
            // reached only through calls on an Archivo-typed reference.
            int id = item.ItemId;
            if (id == Resource.Id.action_back)
            {
                // ClearTop means that if OptionMenu is already in the task, the activities above
                // it are finished instead of a new copy being stacked.
                var intent = new Intent(this, typeof(OptionMenu));
                intent.AddFlags(ActivityFlags.ClearTop);
                StartActivity(intent);
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
