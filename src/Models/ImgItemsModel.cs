/*
 * Supplies a hard-coded list of sixteen image entries, each pairing a sequential id from 1 to 16
 * with an absolute image URL. The constructor is private, so thumbs() is the only way to obtain
 * instances; callers read id and url from the returned items.
 */
using System.Collections.Generic;

namespace NorveLio.Models
{
    public class ImgItemsModel
    {
        public int id { get; set; }
        public string url { get; set; }

        /// <summary>
        /// Private so that instances come only from the static list below, though the public
        /// setters still let callers change an item afterwards.
        /// </summary>
        private ImgItemsModel(int id, string url)
        {
            this.id = id;
            this.url = url;
        }

        /// <summary>
        /// Builds a new list on every call, so a caller that edits or reorders it does not affect
        /// later calls; ids equal list position plus one, e.g. index 0 holds id 1.
        /// </summary>
        public static List<ImgItemsModel> thumbs()
        {

            List<ImgItemsModel> rtn = new List<ImgItemsModel>();
            rtn.Add(new ImgItemsModel(1, "http://www.campus.example/appmobile/img/01min.jpg"));
            rtn.Add(new ImgItemsModel(2, "http://www.campus.example/appmobile/img/02min.jpg"));
            rtn.Add(new ImgItemsModel(3, "http://www.campus.example/appmobile/img/03min.jpg"));
            rtn.Add(new ImgItemsModel(4, "http://www.campus.example/appmobile/img/04min.jpg"));
            rtn.Add(new ImgItemsModel(5, "http://www.campus.example/appmobile/img/05min.jpg"));
            rtn.Add(new ImgItemsModel(6, "http://www.campus.example/appmobile/img/06min.jpg"));
            rtn.Add(new ImgItemsModel(7, "http://www.campus.example/appmobile/img/07min.jpg"));
            rtn.Add(new ImgItemsModel(8, "http://www.campus.example/appmobile/img/08min.jpg"));
            rtn.Add(new ImgItemsModel(9, "http://www.campus.example/appmobile/img/09min.jpg"));
            rtn.Add(new ImgItemsModel(10, "http://www.campus.example/appmobile/img/10min.jpg"));
            rtn.Add(new ImgItemsModel(11, "http://www.campus.example/appmobile/img/11min.jpg"));
            rtn.Add(new ImgItemsModel(12, "http://www.campus.example/appmobile/img/12min.jpg"));
            rtn.Add(new ImgItemsModel(13, "http://www.campus.example/appmobile/img/13min.jpg"));
            rtn.Add(new ImgItemsModel(14, "http://www.campus.example/appmobile/img/14min.jpg"));
            rtn.Add(new ImgItemsModel(15, "http://www.campus.example/appmobile/img/15min.jpg"));
            rtn.Add(new ImgItemsModel(16, "http://www.campus.example/appmobile/img/16min.jpg"));

            return rtn;
        }
    }
}
