/*
 * Calls the server through the web-service proxy types of the Client.Servidor namespace, not the
 * remoting object. Their signatures differ: the test expects a bool to choose element or attribute
 * columns, and the collection comes back as object[], also through a Begin/End pair.
 */
using System.Data;
using System.IO;
using Aldevel.Remoting.Articulo1.Client.Servidor;
using Xunit;

namespace Aldevel.Remoting.Articulo1.Tests
{
	/// <summary>
	/// 'Servicio Web XML' : el proxy SOAP con su URL del archivo de configuración
	/// </summary>
	public class PruebasServicioWeb
	{
		const int Filas = PruebasRemoting.Filas;

		[Fact]
		public void RetornarObjeto ()
		{
			Desconectado persona = new ObjetoRemoto ().RetornarObjeto ();

			Assert.Equal ( "Nombre 1" , persona.Nombre );
			Assert.Equal ( "Apellido 1 Apellido 2" , persona.Apellidos );
			// Crear(0) gives 1 January 1960 plus 0 × 97 days, so the year stays 1960.
			Assert.Equal ( 1960 , persona.FechaNacimiento.Year );
		}

		[Theory]
		[InlineData ( false )]
		[InlineData ( true )]
		public void DataSetYSusDatos ( bool atributos )
		{
			ObjetoRemoto objeto = new ObjetoRemoto ();

			DataSet leido = new DataSet ();
			leido.ReadXml ( new StringReader ( objeto.RetornarDatosDataSet ( atributos , Filas ) ) );
			DataSet ds = objeto.RetornarDataSet ( atributos , Filas );

			PruebasRemoting.ComprobarFilas ( leido.Tables[0] , atributos );
			PruebasRemoting.ComprobarFilas ( ds.Tables[0] , atributos );
		}

		[Fact]
		public void RetornarColeccion_y_su_par_Begin_End ()
		{
			ObjetoRemoto objeto = new ObjetoRemoto ();

			object[] coleccion = objeto.RetornarColeccion ( Filas );
			object[] asincrona = objeto.EndRetornarColeccion ( objeto.BeginRetornarColeccion ( Filas , null , null ) );

			Assert.Equal ( Filas , coleccion.Length );
			Assert.Equal ( "Nombre " + Filas , ( (Desconectado) coleccion[Filas - 1] ).Nombre );
			Assert.Equal ( Filas , asincrona.Length );
			// Index 1 comes from Crear(1), which builds "Apellido " + 2 + " Apellido " + 3.
			Assert.Equal ( "Apellido 2 Apellido 3" , ( (Desconectado) asincrona[1] ).Apellidos );
		}
	}
}
