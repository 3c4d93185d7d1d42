/*
 * A Windows Forms client that asks a remote object for the same person data in several shapes and
 * shows each result in one grid. Main reads the remotingVDir setting and registers every public
 * MarshalByRefObject subclass from ObjetoRemoto's assembly as a well-known client type before the
 * form opens, so a plain `new ObjetoRemoto()` in the handlers yields a proxy. The channel is set
 * up only when "Configurar canal" is clicked, from the config file or built by hand. Each request
 * handler reads the count from m_lstNumeroElementos, calls one remote method, and rebinds dg;
 * several also time the call.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using System.Configuration ;
using System.Data;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Xml;

using Aldevel.Remoting.Articulo1.Objects;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;

//Necesario para compresión
using X.Remoting.Sinks;

namespace Aldevel.Remoting.Articulo1.Client
{
	public class FrmPrincipal : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button cmdUnObjeto;
		private System.Windows.Forms.Button cmdConfigurarCanal;
		private System.Windows.Forms.Button cmdColeccionObjetos;
		private System.Windows.Forms.Button cmdDatosDataSet;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button cmdDataSet;
		private System.Windows.Forms.Button cmdDataTable;
		private System.Windows.Forms.DataGrid dg;
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.Button cmdWSObjeto;
		/// <summary>
		/// When checked, the handlers call the "2" variants (RetornarDatosDataSet2,
		/// RetornarDataSet2), and cmdWSObjeto_Click passes the value as bAttr.
		/// </summary>
		private System.Windows.Forms.CheckBox m_chkAttr;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mnuArchivoSalir;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem mnuPruebasSurrogate;
		/// <summary>
		/// A drop-down list holding "1", "5", "10", "50" and "100". Every handler parses its Text
		/// with Convert.ToInt32, and OnLoad selects index 0, so the value is 1 before the user
		/// picks another.
		/// </summary>
		private System.Windows.Forms.ComboBox m_lstNumeroElementos;
		private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button cmdTypedDataSet;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmPrincipal()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cmdUnObjeto = new System.Windows.Forms.Button();
			this.cmdConfigurarCanal = new System.Windows.Forms.Button();
			this.cmdColeccionObjetos = new System.Windows.Forms.Button();
			this.cmdDatosDataSet = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_lstNumeroElementos = new System.Windows.Forms.ComboBox();
			this.m_chkAttr = new System.Windows.Forms.CheckBox();
			this.cmdDataTable = new System.Windows.Forms.Button();
			this.cmdDataSet = new System.Windows.Forms.Button();
			this.dg = new System.Windows.Forms.DataGrid();
			this.cmdClose = new System.Windows.Forms.Button();
			this.cmdWSObjeto = new System.Windows.Forms.Button();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuArchivoSalir = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnuPruebasSurrogate = new System.Windows.Forms.MenuItem();
			this.cmdTypedDataSet = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dg)).BeginInit();
			this.SuspendLayout();
			// 
			// cmdUnObjeto
			// 
			this.cmdUnObjeto.Location = new System.Drawing.Point(16, 24);
			this.cmdUnObjeto.Name = "cmdUnObjeto";
			this.cmdUnObjeto.Size = new System.Drawing.Size(144, 23);
			this.cmdUnObjeto.TabIndex = 0;
			this.cmdUnObjeto.Text = "Un objeto";
			this.cmdUnObjeto.Click += new System.EventHandler(this.cmdUnObjeto_Click);
			// 
			// cmdConfigurarCanal
			// 
			this.cmdConfigurarCanal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdConfigurarCanal.Location = new System.Drawing.Point(368, 8);
			this.cmdConfigurarCanal.Name = "cmdConfigurarCanal";
			this.cmdConfigurarCanal.Size = new System.Drawing.Size(144, 23);
			this.cmdConfigurarCanal.TabIndex = 0;
			this.cmdConfigurarCanal.Text = "Configurar canal";
			this.cmdConfigurarCanal.Click += new System.EventHandler(this.cmdConfigurarCanal_Click);
			// 
			// cmdColeccionObjetos
			// 
			this.cmdColeccionObjetos.Location = new System.Drawing.Point(16, 72);
			this.cmdColeccionObjetos.Name = "cmdColeccionObjetos";
			this.cmdColeccionObjetos.Size = new System.Drawing.Size(144, 23);
			this.cmdColeccionObjetos.TabIndex = 1;
			this.cmdColeccionObjetos.Text = "Colección de objetos";
			this.cmdColeccionObjetos.Click += new System.EventHandler(this.cmdColeccionObjetos_Click);
			// 
			// cmdDatosDataSet
			// 
			this.cmdDatosDataSet.Location = new System.Drawing.Point(16, 104);
			this.cmdDatosDataSet.Name = "cmdDatosDataSet";
			this.cmdDatosDataSet.Size = new System.Drawing.Size(144, 23);
			this.cmdDatosDataSet.TabIndex = 2;
			this.cmdDatosDataSet.Text = "Datos de DataSet";
			this.cmdDatosDataSet.Click += new System.EventHandler(this.cmdDatosDataSet_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.cmdTypedDataSet);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.m_lstNumeroElementos);
			this.groupBox1.Controls.Add(this.m_chkAttr);
			this.groupBox1.Controls.Add(this.cmdDataTable);
			this.groupBox1.Controls.Add(this.cmdDataSet);
			this.groupBox1.Controls.Add(this.cmdUnObjeto);
			this.groupBox1.Controls.Add(this.cmdColeccionObjetos);
			this.groupBox1.Controls.Add(this.cmdDatosDataSet);
			this.groupBox1.Location = new System.Drawing.Point(352, 48);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(176, 328);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Solicitar al servidor";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 272);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(152, 16);
			this.label1.TabIndex = 6;
			this.label1.Text = "Número de filas ó elementos";
			// 
			// m_lstNumeroElementos
			// 
			this.m_lstNumeroElementos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_lstNumeroElementos.Items.AddRange(new object[] {
																	  "1",
																	  "5",
																	  "10",
																	  "50",
																	  "100"});
			this.m_lstNumeroElementos.Location = new System.Drawing.Point(16, 288);
			this.m_lstNumeroElementos.Name = "m_lstNumeroElementos";
			this.m_lstNumeroElementos.Size = new System.Drawing.Size(144, 21);
			this.m_lstNumeroElementos.TabIndex = 7;
			// 
			// m_chkAttr
			// 
			this.m_chkAttr.Location = new System.Drawing.Point(16, 232);
			this.m_chkAttr.Name = "m_chkAttr";
			this.m_chkAttr.Size = new System.Drawing.Size(144, 32);
			this.m_chkAttr.TabIndex = 5;
			this.m_chkAttr.Text = "Codificar columnas como atributos";
			// 
			// cmdDataTable
			// 
			this.cmdDataTable.Location = new System.Drawing.Point(16, 168);
			this.cmdDataTable.Name = "cmdDataTable";
			this.cmdDataTable.Size = new System.Drawing.Size(144, 23);
			this.cmdDataTable.TabIndex = 4;
			this.cmdDataTable.Text = "DataTable";
			this.cmdDataTable.Click += new System.EventHandler(this.cmdDataTable_Click);
			// 
			// cmdDataSet
			// 
			this.cmdDataSet.Location = new System.Drawing.Point(16, 136);
			this.cmdDataSet.Name = "cmdDataSet";
			this.cmdDataSet.Size = new System.Drawing.Size(144, 23);
			this.cmdDataSet.TabIndex = 3;
			this.cmdDataSet.Text = "DataSet";
			this.cmdDataSet.Click += new System.EventHandler(this.cmdDataSet_Click);
			// 
			// dg
			// 
			this.dg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dg.DataMember = "";
			this.dg.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dg.Location = new System.Drawing.Point(8, 8);
			this.dg.Name = "dg";
			this.dg.Size = new System.Drawing.Size(328, 444);
			this.dg.TabIndex = 2;
			// 
			// cmdClose
			// 
			this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdClose.Location = new System.Drawing.Point(368, 428);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(144, 23);
			this.cmdClose.TabIndex = 4;
			this.cmdClose.Text = "Cerrar";
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// cmdWSObjeto
			// 
			this.cmdWSObjeto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdWSObjeto.Location = new System.Drawing.Point(368, 384);
			this.cmdWSObjeto.Name = "cmdWSObjeto";
			this.cmdWSObjeto.Size = new System.Drawing.Size(144, 23);
			this.cmdWSObjeto.TabIndex = 3;
			this.cmdWSObjeto.Text = "Servicio Web XML";
			this.cmdWSObjeto.Click += new System.EventHandler(this.cmdWSObjeto_Click);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1,
																					  this.menuItem2});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuArchivoSalir});
			this.menuItem1.Text = "Archivo";
			// 
			// mnuArchivoSalir
			// 
			this.mnuArchivoSalir.Index = 0;
			this.mnuArchivoSalir.Text = "Salir";
			this.mnuArchivoSalir.Click += new System.EventHandler(this.mnuArchivoSalir_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuPruebasSurrogate});
			this.menuItem2.Text = "Otras pruebas";
			// 
			// mnuPruebasSurrogate
			// 
			this.mnuPruebasSurrogate.Index = 0;
			this.mnuPruebasSurrogate.Text = "Sucedáneo";
			this.mnuPruebasSurrogate.Click += new System.EventHandler(this.mnuPruebasSurrogate_Click);
			// 
			// cmdTypedDataSet
			// 
			this.cmdTypedDataSet.Location = new System.Drawing.Point(16, 200);
			this.cmdTypedDataSet.Name = "cmdTypedDataSet";
			this.cmdTypedDataSet.Size = new System.Drawing.Size(144, 23);
			this.cmdTypedDataSet.TabIndex = 8;
			this.cmdTypedDataSet.Text = "Typed DataSet";
			this.cmdTypedDataSet.Click += new System.EventHandler(this.cmdTypedDataSet_Click);
			// 
			// FrmPrincipal
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 465);
			this.Controls.Add(this.cmdWSObjeto);
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.dg);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.cmdConfigurarCanal);
			this.Menu = this.mainMenu1;
			this.Name = "FrmPrincipal";
			this.Text = "A vueltas con la transferencia de datos ...";
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dg)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// AppSettingsReader.GetValue throws InvalidOperationException when the remotingVDir
			// key is absent, so the application cannot start without it.
			AppSettingsReader appReader = new AppSettingsReader();

			String vDir = appReader.GetValue("remotingVDir",typeof(string)).ToString ();

			// This runs before Application.Run so that every `new ObjetoRemoto()` in a handler
			// already resolves to a proxy. Passing false selects short type names for the
			// endpoints.
			RegistrarObjetosRemotos(typeof (ObjetoRemoto).Assembly,vDir,false);

			Application.Run(new FrmPrincipal());
		}

		/// <summary>
		/// Registra las entradas de tipos remotos de consumo en el cliente
		/// </summary>
		/// <param name="asm">Ensamblado donde buscar</param>
		/// <param name="vDir">Directorio virtual donde se publican los tipos remotos</param>
		/// <param name="bFullName">true para utilizar como endpoint el nombre completo de tipo ( con namespaces ), false para utilizar sólo el nombre de tipo</param>
		static void RegistrarObjetosRemotos (Assembly asm , string vDir ,bool bFullName ) 
		{
			
			foreach ( Type type in asm.GetTypes() ) 
			{
				// IsSubclassOf excludes MarshalByRefObject itself, and IsPublic excludes nested
				// types, even public nested ones.
				if ( type.IsSubclassOf ( typeof ( MarshalByRefObject ) ) && type.IsPublic ) 
				{
					// Nothing is inserted between vDir and the endpoint, so vDir must end with its
					// own separator. With bFullName false, ObjetoRemoto maps to
					// "ObjetoRemoto.rem"; with true it maps to
					// "Aldevel.Remoting.Articulo1.Objects.ObjetoRemoto.rem".
					string endPoint = ( bFullName ? type.FullName : type.Name )  + ".rem";
					Trace.WriteLine ( "Registrando objeto " + type.AssemblyQualifiedName + " url= "+ vDir + endPoint );

					WellKnownClientTypeEntry entrada = 
						new WellKnownClientTypeEntry ( type ,  vDir + endPoint );
				
					RemotingConfiguration.RegisterWellKnownClientType ( entrada );
				}
			}

		}

		/// <summary>
		/// The handler tries the application's config file first and builds a binary HTTP channel
		/// by hand only if that registers no channel named "http".
		/// </summary>
		private void cmdConfigurarCanal_Click(object sender, System.EventArgs e) 
		{
			//Configuración del canal a partir del archivo de configuración
			String configFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;

			try
			{
				// If the file cannot be applied, the message is shown and the button stays
				// enabled, so the user can try again.
				RemotingConfiguration.Configure (configFile);
			}
			catch ( Exception exception )
			{   
				MessageBox.Show ( this , exception.Message );
				return;
			}

			// GetChannel looks the channel up by name, so a config-file channel counts only if it
			// is named "http".
			IChannel http = ChannelServices.GetChannel ("http");

			if ( http == null )
			{


				// No hay configuración en el archivo de configuración
				// Configuramos al estilo manual
				IDictionary props = new ListDictionary ();

				// Sink providers run in chain order. The call is serialized to binary first, and
				// that stream then goes to the compression sink before transport.
				IClientChannelSinkProvider sinkSerializador = new BinaryClientFormatterSinkProvider ();
	
				// Activación del uso de compresión en las llamadas
				IClientChannelSinkProvider sinkCompresion = 
					new CompressionClientSinkProvider ();

				// Añadimos el sink de compresión al final de la cadena de sinks de cliente
				sinkSerializador.Next = sinkCompresion;

				IServerChannelSinkProvider sinkServidorSerializador = new BinaryServerFormatterSinkProvider ();

				// props is empty, so the channel keeps its default name, "http". Registering it a
				// second time would throw; disabling the button in both branches keeps the handler
				// from running again.
				IChannel canalHTTP = new HttpChannel ( props ,sinkSerializador ,sinkServidorSerializador );

				ChannelServices.RegisterChannel ( canalHTTP );

			
				Trace.WriteLine ( "Creando nuevo canal binario" );
				this.Text += " : Configurado canal binario";
				this.cmdConfigurarCanal.Enabled = false;

			}
			else
			{
				
				this.Text += " : Configurado canal desde archivo de configuración";
				this.cmdConfigurarCanal.Enabled = false;

			}
		}

		private void cmdUnObjeto_Click(object sender, System.EventArgs e)
		{
			// The wait cursor is reset before each MessageBox so the dialog does not show it. The
			// finally block also restores the cursor if the remote call throws.
			this.Cursor = Cursors.WaitCursor;

			try
			{
				ObjetoRemoto objeto = new ObjetoRemoto ();

				Desconectado desconectado = objeto.RetornarObjeto ();

				this.Cursor = Cursors.Default;

				MessageBox.Show ( this , "Recibido objeto. Nombre = "  + desconectado.Nombre + " " + desconectado.Apellidos , "Objeto suelto" );
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void cmdColeccionObjetos_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;

			try
			{
				// The measured span covers only proxy creation and the remote call, not the
				// dialogs or the grid binding.
				DateTime tInicio = DateTime.Now ;

				ObjetoRemoto objeto = new ObjetoRemoto ();

				ArrayList coleccionObjetos = 
					objeto.RetornarColeccion ( Convert.ToInt32 ( this.m_lstNumeroElementos.Text ) );

				DateTime tFin = DateTime.Now ;

				TimeSpan d = tFin.Subtract ( tInicio );

				// The old binding is cleared before the new table style is added and the new list
				// is bound.
				this.dg.DataSource = null;

				this.Cursor = Cursors.Default;

				MessageBox.Show ( this , "Recibida colección de objetos : " + coleccionObjetos.Count + " objetos" , "Colección de objetos" );

				MessageBox.Show ( this , d.TotalMilliseconds.ToString () , "Tiempo requerido" , MessageBoxButtons.OK , MessageBoxIcon.Information );

				DataGridTableStyle tableStyle = new DataGridTableStyle();

				// When dg is bound to an ArrayList, it matches table styles by the list's type
				// name, so this style applies to coleccionObjetos.
				tableStyle.MappingName = "ArrayList";

				tableStyle.AlternatingBackColor = Color.FloralWhite;

				DataGridTextBoxColumn tsColumn = new DataGridTextBoxColumn();

				// Each column's MappingName must match a public property name of the list's
				// elements. The "D" format used below shows FechaNacimiento as a long date.
				tsColumn.MappingName = "Nombre";
				tsColumn.HeaderText = "Nombre";

				tableStyle.GridColumnStyles.Add(tsColumn);

				tsColumn = new DataGridTextBoxColumn();

				tsColumn.MappingName = "Apellidos";
				tsColumn.HeaderText = "Apellidos";

				tableStyle.GridColumnStyles.Add(tsColumn);

				DataGridBoolColumn bsColumn = new DataGridBoolColumn();

				bsColumn.ReadOnly = true;
				bsColumn.MappingName = "Casado";
				bsColumn.HeaderText = "Casado";

				tableStyle.GridColumnStyles.Add ( bsColumn );	

				tsColumn = new DataGridTextBoxColumn();

				tsColumn.MappingName = "FechaNacimiento";
				tsColumn.HeaderText = "Fecha de nacimiento";
				tsColumn.Format = "D";
				tsColumn.ReadOnly = true;

				tableStyle.GridColumnStyles.Add(tsColumn);			

				// On a second click, a style with MappingName "ArrayList" already exists and Add
				// throws ArgumentException. The empty catch ignores that, and the first style
				// stays in use.
				try
				{
					this.dg.TableStyles.Add ( tableStyle );
				}
				catch{}

				this.dg.DataSource = coleccionObjetos;
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
 
		}

		private void cmdDatosDataSet_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;

			try
			{
				// Conexión al objeto remoto
				ObjetoRemoto objeto = new ObjetoRemoto ();

				string datos ;

				// Either method returns the data as an XML string. The check box only selects
				// which server method produces it.
				if ( this.m_chkAttr.Checked )
					//Sólo los datos en xml de bb.dd.
					datos = objeto.RetornarDatosDataSet2 ( Convert.ToInt32 ( this.m_lstNumeroElementos.Text ) );
				else
					//Sólo los datos en xml de bb.dd.
					datos = objeto.RetornarDatosDataSet ( Convert.ToInt32 ( this.m_lstNumeroElementos.Text ) );

				// Olvidemos el anterior
				this.dg.DataSource = null;

				this.Cursor = Cursors.Default;
			
				// Length counts characters, not bytes sent over the channel.
				MessageBox.Show ( this , "Recibidos datos de DataSet : " + datos.Length + " caracteres" , "Datos de DataSet" );

				DataSet ds = new DataSet ();

				// DtdProcessing.Prohibit makes any DOCTYPE in the string throw XmlException, and a
				// null XmlResolver means no external resources are fetched while reading.
				XmlReaderSettings settings = new XmlReaderSettings ();
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;

				ds.ReadXml ( XmlReader.Create ( new StringReader (datos) , settings ) );

				this.dg.DataSource = ds;
				// Tables[0] requires the XML to yield at least one table; otherwise this throws,
				// and only the finally block runs.
				this.dg.DataMember = ds.Tables[0].TableName;
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
			
		}

		private void cmdDataSet_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;

			try
			{
				DateTime tInicio = DateTime.Now ;

				// Conexión al objeto remoto
				ObjetoRemoto objeto = new ObjetoRemoto ();

				DataSet ds ;

				// Both calls return a whole DataSet; the check box decides which server method
				// builds it.
				if ( this.m_chkAttr.Checked )
					// Solicitamos un dataset ...
					ds = objeto.RetornarDataSet2 ( Convert.ToInt32 ( this.m_lstNumeroElementos.Text ) ); 
				else
					// Solicitamos un dataset ...
					ds = objeto.RetornarDataSet ( Convert.ToInt32 ( this.m_lstNumeroElementos.Text ) ); 

				DateTime tFin = DateTime.Now ;

				TimeSpan d = tFin.Subtract ( tInicio );

				// Olvidemos el anterior
				this.dg.DataSource = null;

				this.Cursor = Cursors.Default;

				MessageBox.Show ( this , "Recibido DataSet" , "DataSet completo" );

				MessageBox.Show ( this , d.TotalMilliseconds.ToString () , "Tiempo requerido" , MessageBoxButtons.OK , MessageBoxIcon.Information );

				this.dg.DataSource = ds;
				this.dg.DataMember = ds.Tables[0].TableName;
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}

		}

		/// <summary>
		/// Unlike the other request handlers, this one has no wait cursor, no try/finally and no
		/// timing. A DataTable is bound directly, so no DataMember is set.
		/// </summary>
		private void cmdDataTable_Click(object sender, System.EventArgs e)
		{

			// Conexión al objeto remoto
			ObjetoRemoto objeto = new ObjetoRemoto ();

			// Solicitamos un datatable ...
			DataTable dt = objeto.RetornarDataTable ( Convert.ToInt32 ( this.m_lstNumeroElementos.Text ) ); 

			// Olvidemos el anterior
			this.dg.DataSource = null;

			MessageBox.Show ( this , "Recibido DataTable" , "DataTable" );
	
			// Añadimos el nuevo ...
			this.dg.DataSource = dt ;

		}

		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			this.Close ();
		}

		/// <summary>
		/// This uses Servidor.ObjetoRemoto, a different type from the one Main registers. It passes
		/// bAttr as an argument instead of choosing between two method names.
		/// </summary>
		private void cmdWSObjeto_Click(object sender, System.EventArgs e)
		{
			bool bAttr = false ;

			Servidor.ObjetoRemoto objeto = new Aldevel.Remoting.Articulo1.Client.Servidor.ObjetoRemoto();

			Servidor.Desconectado desconectado = objeto.RetornarObjeto ();

			MessageBox.Show ( this , desconectado.Nombre + " " + desconectado.Apellidos + " " + desconectado.FechaNacimiento.ToString () , "Objeto suelto" );

			bAttr = this.m_chkAttr.Checked ;

			// Solicitamos los datos del dataset ...
			objeto.RetornarDatosDataSet( bAttr, Convert.ToInt32 ( this.m_lstNumeroElementos.Text ) ) ; 
			// Solicitamos un dataset ...
			DataSet ds = objeto.RetornarDataSet ( bAttr , Convert.ToInt32 ( this.m_lstNumeroElementos.Text ) ); 

			// Olvidemos el anterior
			this.dg.DataSource = null;

			MessageBox.Show ( this , "Recibido DataSet" , "DataSet" );

			// Añadimos el nuevo ...
			this.dg.DataSource = ds ;
			// Tables[0] requires the returned DataSet to contain at least one table.
			this.dg.DataMember = ds.Tables[0].TableName ;

		}

		private void mnuArchivoSalir_Click(object sender, System.EventArgs e)
		{
			this.Close ();
		}

		/// <summary>
		/// The server returns a DataSetSurrogate, and ConvertToDataSet rebuilds the DataSet on the
		/// client. Here the timed span also includes that rebuild, unlike in cmdDataSet_Click.
		/// </summary>
		private void mnuPruebasSurrogate_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;

			try
			{
				DateTime tInicio = DateTime.Now ;

				// Conexión al objeto remoto
				ObjetoRemoto objeto = new ObjetoRemoto ();

				DataSetSurrogate ds ;

				// Solicitamos un dataset surrogate ...
				ds = objeto.RetornarDSSurrogate ( Convert.ToInt32 ( this.m_lstNumeroElementos.Text ) ); 

				// El surrogate construye el dataset
				DataSet dsConstruido = ds.ConvertToDataSet () ;

				DateTime tFin = DateTime.Now ;

				TimeSpan d = tFin.Subtract ( tInicio );

				// Olvidemos el anterior
				this.dg.DataSource = null;

				this.Cursor = Cursors.Default;

				MessageBox.Show ( this , "Recibido DataSet" , "DataSet Surrogate" );

				MessageBox.Show ( this , d.TotalMilliseconds.ToString() , "Tiempo requerido" , MessageBoxButtons.OK , MessageBoxIcon.Information );

				this.dg.DataSource = dsConstruido;
				this.dg.DataMember = dsConstruido.Tables[0].TableName;
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}

		}

		protected override void OnLoad(EventArgs e)
		{

			// Una inicialización de la lista de elementos
			this.m_lstNumeroElementos.SelectedIndex = 0 ;

			// SelectedIndex is set before base.OnLoad raises Load, so the list holds a value
			// before any Load handler or click reads it.
			base.OnLoad (e);

		}

        /// <summary>
        /// Same flow as cmdDataSet_Click, but it calls RetornarTypedDataSet, ignores the check box,
        /// and holds the result only as a DataSet.
        /// </summary>
        private void cmdTypedDataSet_Click(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                DateTime tInicio = DateTime.Now;

                // Conexión al objeto remoto
                ObjetoRemoto objeto = new ObjetoRemoto();

                DataSet ds;
                // Solicitamos un dataset con un typed dataset...
                ds = objeto.RetornarTypedDataSet(Convert.ToInt32(this.m_lstNumeroElementos.Text));

                DateTime tFin = DateTime.Now;

                TimeSpan d = tFin.Subtract(tInicio);

                // Olvidemos el anterior
                this.dg.DataSource = null;

                this.Cursor = Cursors.Default;

                MessageBox.Show(this, "Recibido DataSet", "DataSet completo");

                MessageBox.Show(this, d.TotalMilliseconds.ToString(),
                    "Tiempo requerido", MessageBoxButtons.OK, MessageBoxIcon.Information);

                this.dg.DataSource = ds;
                // Binding to the first table's name shows its rows directly instead of the
                // DataSet's table list.
                this.dg.DataMember = ds.Tables[0].TableName;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

	}
}
