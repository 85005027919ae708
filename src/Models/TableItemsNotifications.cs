/*
 * Maps one notification from a service payload; each DataMember property only reads and writes its
 * private backing field, with no checks or conversions. Unlike the other values, Fecha is typed as
 * DateTime, so the serializer has to turn the incoming value into a date rather than keeping the
 * text.
 */
using System;
using System.Runtime.Serialization;

namespace NorveLio.Models
{
    [DataContract]
    public class TableItemsNotifications
    {
		/// <summary>
		/// The backing fields carry no DataMember attributes, so under DataContract rules only the
		/// properties are serialized, each under the name given on it.
		/// </summary>
		private DateTime _fecha;
		
		private string _titulo;
		
		private string _detalle;
		
		private string _estado;
		
		private string _descripcion;
		
		private string _categoria;
		
		private string _idcategoria;
		
		private string _categoria_id_ref;
		
		private string _idnotificacion;

		/// <summary>
		/// An unset Fecha holds DateTime's default value rather than null, since the type is not
		/// nullable.
		/// </summary>
		[DataMember(Name = "fecha")]
		public DateTime Fecha
		{
			get
			{
				return this._fecha;
			}
			set
			{
				this._fecha = value;
			}
		}

		[DataMember(Name = "titulo")]
		public string Titulo
		{
			get
			{
				return this._titulo;
			}
			set
			{
				this._titulo = value;
			}
		}

		[DataMember(Name = "detalle")]
		public string Detalle
		{
			get
			{
				return this._detalle;
			}
			set
			{
				this._detalle = value;
			}
		}

		[DataMember(Name = "estado")]
		public string Estado
		{
			get
			{
				return this._estado;
			}
			set
			{
				this._estado = value;
			}
		}

		[DataMember(Name = "descripcion")]
		public string Descripcion
		{
			get
			{
				return this._descripcion;
			}
			set
			{
				this._descripcion = value;
			}
		}

		[DataMember(Name = "categoria")]
		public string Categoria
		{
			get
			{
				return this._categoria;
			}
			set
			{
				this._categoria = value;
			}
		}

		[DataMember(Name = "idcategoria")]
		public string IdCategoria
		{
			get
			{
				return this._idcategoria;
			}
			set
			{
				this._idcategoria = value;
			}
		}

		[DataMember(Name = "categoria_id_ref")]
		public string Categoria_id_ref
		{
			get
			{
				return this._categoria_id_ref;
			}
			set
			{
				this._categoria_id_ref = value;
			}
		}

		[DataMember(Name = "idnotificacion")]
		public string IdNotificacion
		{
			get
			{
				return this._idnotificacion;
			}
			set
			{
				this._idnotificacion = value;
			}
		}
    }
}
