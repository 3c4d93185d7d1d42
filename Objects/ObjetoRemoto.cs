using System;
using System.Collections;
using System.Data;

namespace Aldevel.Remoting.Articulo1.Objects
{
	/// <summary>
	/// Objeto remoto que publica el servidor : las mismas personas en cada forma de transferencia
	/// </summary>
	public class ObjetoRemoto : MarshalByRefObject
	{
		public Desconectado RetornarObjeto ()
		{
			return Desconectado.Crear ( 0 );
		}

		public ArrayList RetornarColeccion ( int numeroObjetos )
		{
			ArrayList coleccion = new ArrayList ();

			for ( int i = 0 ; i < numeroObjetos ; i++ )
				coleccion.Add ( Desconectado.Crear ( i ) );

			return coleccion;
		}

		/// <summary>
		/// Sólo el xml de los datos, columnas como elementos
		/// </summary>
		public string RetornarDatosDataSet ( int numeroFilas )
		{
			return RetornarDataSet ( numeroFilas ).GetXml ();
		}

		/// <summary>
		/// Sólo el xml de los datos, columnas como atributos
		/// </summary>
		public string RetornarDatosDataSet2 ( int numeroFilas )
		{
			return RetornarDataSet2 ( numeroFilas ).GetXml ();
		}

		public DataSet RetornarDataSet ( int numeroFilas )
		{
			return CrearDataSet ( numeroFilas , MappingType.Element );
		}

		public DataSet RetornarDataSet2 ( int numeroFilas )
		{
			return CrearDataSet ( numeroFilas , MappingType.Attribute );
		}

		public DataTable RetornarDataTable ( int numeroFilas )
		{
			return CrearTabla ( numeroFilas , MappingType.Element );
		}

		public DataSet RetornarTypedDataSet ( int numeroFilas )
		{
			DsPersonas ds = new DsPersonas ();

			Llenar ( ds.Tables[0] , numeroFilas );

			return ds;
		}

		public DataSetSurrogate RetornarDSSurrogate ( int numeroFilas )
		{
			return new DataSetSurrogate ( RetornarDataSet ( numeroFilas ) );
		}

		static DataSet CrearDataSet ( int numeroFilas , MappingType mapeo )
		{
			DataSet ds = new DataSet ( "Datos" );

			ds.Tables.Add ( CrearTabla ( numeroFilas , mapeo ) );

			return ds;
		}

		/// <summary>
		/// Tabla de personas con sus columnas codificadas según el mapeo indicado
		/// </summary>
		internal static DataTable CrearTabla ( int numeroFilas , MappingType mapeo )
		{
			DataTable tabla = new DataTable ( "Persona" );

			tabla.Columns.Add ( "Nombre" , typeof ( string ) ).ColumnMapping = mapeo;
			tabla.Columns.Add ( "Apellidos" , typeof ( string ) ).ColumnMapping = mapeo;
			tabla.Columns.Add ( "FechaNacimiento" , typeof ( DateTime ) ).ColumnMapping = mapeo;
			tabla.Columns.Add ( "Casado" , typeof ( bool ) ).ColumnMapping = mapeo;

			Llenar ( tabla , numeroFilas );

			return tabla;
		}

		static void Llenar ( DataTable tabla , int numeroFilas )
		{
			for ( int i = 0 ; i < numeroFilas ; i++ )
			{
				Desconectado persona = Desconectado.Crear ( i );

				tabla.Rows.Add ( persona.Nombre , persona.Apellidos , persona.FechaNacimiento , persona.Casado );
			}
		}
	}
}
