/*
 * Prepares the client once, as the program does, and then checks each way the remote object hands
 * back people. Arranque reads the virtual directory from the configuration file, calls the form's
 * private registration method by reflection and runs the configure-channel click handler. The
 * xUnit collection fixture gives every class in the "Servidor" collection that same instance, so
 * this setup runs once before their tests. After it, new ObjetoRemoto() gives a proxy, so each
 * test's calls cross the channel, and the returned rows are checked against the values
 * Desconectado.Crear builds.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Windows.Forms;
using Aldevel.Remoting.Articulo1.Client;
using Aldevel.Remoting.Articulo1.Objects;
using Xunit;

namespace Aldevel.Remoting.Articulo1.Tests
{
	/// <summary>
	/// Lo que hace el programa antes de la primera llamada : la preparación de Main y el botón 'Configurar canal'
	/// </summary>
	public class Arranque
	{
		public string VDir;
		public FrmPrincipal Formulario = new FrmPrincipal ();

		public Arranque ()
		{
			VDir = new AppSettingsReader ().GetValue ( "remotingVDir" , typeof ( string ) ).ToString ();
			typeof ( FrmPrincipal ).GetMethod ( "RegistrarObjetosRemotos" , BindingFlags.NonPublic | BindingFlags.Static )
				.Invoke ( null , new object[] { typeof ( ObjetoRemoto ).Assembly , VDir , false } );
			Pulsar ( Formulario , "cmdConfigurarCanal_Click" );
		}

		/// <summary>
		/// Calls an event handler by name with a null sender and EventArgs.Empty, as a click would.
		/// GetMethod gives null for a wrong name, so a typo fails with NullReferenceException.
		/// </summary>
		public static void Pulsar ( FrmPrincipal formulario , string manejador )
		{
			typeof ( FrmPrincipal ).GetMethod ( manejador , BindingFlags.NonPublic | BindingFlags.Instance )
				.Invoke ( formulario , new object[] { null , EventArgs.Empty } );
		}

		/// <summary>
		/// Reads a private instance field of the form, such as the cmdConfigurarCanal button, and
		/// casts it to T.
		/// </summary>
		public static T Campo<T> ( FrmPrincipal formulario , string nombre )
		{
			return (T) typeof ( FrmPrincipal ).GetField ( nombre , BindingFlags.NonPublic | BindingFlags.Instance ).GetValue ( formulario );
		}
	}

	[CollectionDefinition ( "Servidor" )]
	public class ColeccionServidor : ICollectionFixture<Arranque> { }

	[Collection ( "Servidor" )]
	public class PruebasRemoting
	{
		internal const int Filas = 5;
		readonly Arranque m_arranque;

		public PruebasRemoting ( Arranque arranque )
		{
			m_arranque = arranque;
		}

		/// <summary>
		/// Checks the row count, the first and last names and the Apellidos mapping. With Filas = 5
		/// the last row comes from Crear(4), so its name is "Nombre 5".
		/// </summary>
		internal static void ComprobarFilas ( DataTable tabla , bool atributos = false )
		{
			Assert.Equal ( Filas , tabla.Rows.Count );
			Assert.Equal ( "Nombre 1" , tabla.Rows[0]["Nombre"] );
			Assert.Equal ( "Nombre " + Filas , tabla.Rows[Filas - 1]["Nombre"] );
			Assert.Equal ( atributos ? MappingType.Attribute : MappingType.Element , tabla.Columns["Apellidos"].ColumnMapping );
		}

		[Fact]
		public void Inicio_registra_ObjetoRemoto_en_el_directorio_virtual ()
		{
			WellKnownClientTypeEntry entrada = RemotingConfiguration.IsWellKnownClientType ( typeof ( ObjetoRemoto ) );

			Assert.Equal ( m_arranque.VDir + "ObjetoRemoto.rem" , entrada.ObjectUrl );
			// The well-known client registration makes new return a transparent proxy instead of a
			// local instance.
			Assert.True ( RemotingServices.IsTransparentProxy ( new ObjetoRemoto () ) );
		}

		[Fact]
		public void ConfigurarCanal_registra_el_canal_binario_y_se_desactiva ()
		{
			Assert.NotNull ( ChannelServices.GetChannel ( "http" ) );
			Assert.False ( Arranque.Campo<Button> ( m_arranque.Formulario , "cmdConfigurarCanal" ).Enabled );
			Assert.EndsWith ( " : Configurado canal binario" , m_arranque.Formulario.Text );

			// Con el canal ya registrado, otra ventana lo toma como configurado desde el archivo
			using ( FrmPrincipal otra = new FrmPrincipal () )
			{
				Arranque.Pulsar ( otra , "cmdConfigurarCanal_Click" );
				Assert.EndsWith ( " : Configurado canal desde archivo de configuración" , otra.Text );
			}
		}

		[Fact]
		public void UnObjeto ()
		{
			Desconectado persona = new ObjetoRemoto ().RetornarObjeto ();

			Assert.Equal ( "Nombre 1" , persona.Nombre );
			Assert.Equal ( "Apellido 1 Apellido 2" , persona.Apellidos );
		}

		[Fact]
		public void ColeccionDeObjetos ()
		{
			ArrayList coleccion = new ObjetoRemoto ().RetornarColeccion ( Filas );

			Assert.Equal ( Filas , coleccion.Count );
			Assert.Equal ( "Nombre " + Filas , ( (Desconectado) coleccion[Filas - 1] ).Nombre );
			// Crear sets Casado to indice % 2 == 1, so rows 0 and 1 give false and true.
			Assert.NotEqual ( ( (Desconectado) coleccion[0] ).Casado , ( (Desconectado) coleccion[1] ).Casado );
		}

		[Theory]
		[InlineData ( false )]
		[InlineData ( true )]
		public void DatosDeDataSet ( bool atributos )
		{
			ObjetoRemoto objeto = new ObjetoRemoto ();
			string datos = atributos ? objeto.RetornarDatosDataSet2 ( Filas ) : objeto.RetornarDatosDataSet ( Filas );

			DataSet ds = new DataSet ();
			ds.ReadXml ( new StringReader ( datos ) );

			ComprobarFilas ( ds.Tables[0] , atributos );
		}

		[Theory]
		[InlineData ( false )]
		[InlineData ( true )]
		public void DataSetCompleto ( bool atributos )
		{
			ObjetoRemoto objeto = new ObjetoRemoto ();

			ComprobarFilas ( ( atributos ? objeto.RetornarDataSet2 ( Filas ) : objeto.RetornarDataSet ( Filas ) ).Tables[0] , atributos );
		}

		[Fact]
		public void DataTable ()
		{
			ComprobarFilas ( new ObjetoRemoto ().RetornarDataTable ( Filas ) );
		}

		[Fact]
		public void TypedDataSet ()
		{
			DataSet ds = new ObjetoRemoto ().RetornarTypedDataSet ( Filas );

			Assert.IsType<DsPersonas> ( ds );
			ComprobarFilas ( ds.Tables[0] );
		}

		[Fact]
		public void Sucedaneo ()
		{
			DataSet ds = new ObjetoRemoto ().RetornarDSSurrogate ( Filas ).ConvertToDataSet ();

			ComprobarFilas ( ds.Tables[0] );
			// The surrogate keeps assembly-qualified type names, so the column comes back as
			// DateTime rather than string. Row 0 matches RetornarObjeto because both come from
			// Crear(0).
			Assert.Equal ( typeof ( DateTime ) , ds.Tables[0].Columns["FechaNacimiento"].DataType );
			Assert.Equal ( new ObjetoRemoto ().RetornarObjeto ().FechaNacimiento , ds.Tables[0].Rows[0]["FechaNacimiento"] );
		}
	}
}
