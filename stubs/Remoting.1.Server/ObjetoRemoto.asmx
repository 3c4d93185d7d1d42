<%@ WebService Language="C#" Class="Aldevel.Remoting.Articulo1.Server.ObjetoRemoto" %>
// Sustituto del servicio web de la aplicación IIS Remoting.1.Server : pasa cada llamada al ObjetoRemoto de la biblioteca de objetos
using System.Data;
using System.Web.Services;
using System.Xml.Serialization;
using Aldevel.Remoting.Articulo1.Objects;

namespace Aldevel.Remoting.Articulo1.Server
{
	[WebService ( Namespace = "http://aldevel-software.com/remoting.1" )]
	public class ObjetoRemoto : WebService
	{
		private Objects.ObjetoRemoto m_objeto = new Objects.ObjetoRemoto ();

		[WebMethod]
		[return: XmlElement ( "desconectado" , IsNullable = true )]
		public Desconectado RetornarObjeto ()
		{
			return m_objeto.RetornarObjeto ();
		}

		[WebMethod]
		public DataSet RetornarDataSet ( bool atributos , int numeroFilas )
		{
			return atributos ? m_objeto.RetornarDataSet2 ( numeroFilas ) : m_objeto.RetornarDataSet ( numeroFilas );
		}

		[WebMethod]
		public string RetornarDatosDataSet ( bool atributos , int numeroFilas )
		{
			return atributos ? m_objeto.RetornarDatosDataSet2 ( numeroFilas ) : m_objeto.RetornarDatosDataSet ( numeroFilas );
		}

		[WebMethod]
		[XmlInclude ( typeof ( Desconectado ) )]
		public object[] RetornarColeccion ( int numeroObjetos )
		{
			return m_objeto.RetornarColeccion ( numeroObjetos ).ToArray ();
		}
	}
}
