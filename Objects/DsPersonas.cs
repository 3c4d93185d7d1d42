using System;
using System.Data;
using System.Runtime.Serialization;

namespace Aldevel.Remoting.Articulo1.Objects
{
	/// <summary>
	/// DataSet con tipo : define su tabla de personas y sus columnas
	/// </summary>
	[Serializable]
	public class DsPersonas : DataSet
	{
		public DsPersonas () : base ( "DsPersonas" )
		{
			this.Tables.Add ( ObjetoRemoto.CrearTabla ( 0 , MappingType.Element ) );
		}

		/// <summary>
		/// Necesario para cruzar el canal binario : la base lee el esquema y los datos
		/// </summary>
		protected DsPersonas ( SerializationInfo info , StreamingContext context ) : base ( info , context )
		{
		}
	}
}
