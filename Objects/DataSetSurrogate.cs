/*
 * Copies a DataSet into plain arrays of names, type names and row values. The constructor fills
 * them and ConvertToDataSet reads them back in the same table and column order to rebuild an
 * equivalent DataSet.
 */
using System;
using System.Data;

namespace Aldevel.Remoting.Articulo1.Objects
{
	/// <summary>
	/// Sucedáneo serializable de un DataSet : nombres, columnas y valores en campos simples
	/// </summary>
	[Serializable]
	public class DataSetSurrogate
	{
		private string m_nombre;
		private string[] m_tablas;
		/// <summary>
		/// Indexed as [table][column], and m_tipos has the same shape. Each m_filas[t][f] holds its
		/// values in this column order, so the three arrays must stay aligned.
		/// </summary>
		private string[][] m_columnas;
		private string[][] m_tipos;
		private object[][][] m_filas;

		public DataSetSurrogate ( DataSet ds )
		{
			m_nombre = ds.DataSetName;
			m_tablas = new string[ds.Tables.Count];
			m_columnas = new string[ds.Tables.Count][];
			m_tipos = new string[ds.Tables.Count][];
			m_filas = new object[ds.Tables.Count][][];

			for ( int t = 0 ; t < ds.Tables.Count ; t++ )
			{
				DataTable tabla = ds.Tables[t];

				m_tablas[t] = tabla.TableName;
				m_columnas[t] = new string[tabla.Columns.Count];
				m_tipos[t] = new string[tabla.Columns.Count];

				for ( int c = 0 ; c < tabla.Columns.Count ; c++ )
				{
					m_columnas[t][c] = tabla.Columns[c].ColumnName;
					m_tipos[t][c] = tabla.Columns[c].DataType.AssemblyQualifiedName;
				}

				m_filas[t] = new object[tabla.Rows.Count][];

				for ( int f = 0 ; f < tabla.Rows.Count ; f++ )
					m_filas[t][f] = tabla.Rows[f].ItemArray;
			}
		}

		/// <summary>
		/// Construye de nuevo el DataSet
		/// </summary>
		public DataSet ConvertToDataSet ()
		{
			DataSet ds = new DataSet ( m_nombre );

			for ( int t = 0 ; t < m_tablas.Length ; t++ )
			{
				DataTable tabla = ds.Tables.Add ( m_tablas[t] );

				for ( int c = 0 ; c < m_columnas[t].Length ; c++ )
					tabla.Columns.Add ( m_columnas[t][c] , Type.GetType ( m_tipos[t][c] ) );

				foreach ( object[] fila in m_filas[t] )
					tabla.Rows.Add ( fila );
			}

			return ds;
		}
	}
}
