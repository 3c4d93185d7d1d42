/*
 * Calls a SOAP web service over HTTP and turns its replies into .NET objects: a person record, a
 * DataSet, the same kind of data as a string, and an object array. Each remote operation has a
 * blocking method and a Begin/End pair. The IAsyncResult from a Begin call must be passed to the
 * matching End method, which unpacks the same first reply value that the blocking method returns.
 * The constructor fixes the endpoint before any call is made.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Data;

namespace Aldevel.Remoting.Articulo1.Client.Servidor
{
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name = "ObjetoRemotoSoap", Namespace = "http://aldevel-software.com/remoting.1")]
    [XmlIncludeAttribute(typeof(object[]))]
    public class ObjetoRemoto : SoapHttpClientProtocol
    {
        /// <summary>
        /// Reads the endpoint from application settings. Only a missing key (null) falls back to
        /// the built-in local address. The Url property can still be changed after construction.
        /// </summary>
        public ObjetoRemoto()
        {
            string urlSetting = ConfigurationSettings.AppSettings["Remoting.1.Client.Servidor.ObjetoRemoto"];
            if ((urlSetting != null))
                this.Url = urlSetting;
            else
                this.Url = "http://localhost/Remoting.1.Server/ObjetoRemoto.asmx";
        }

        /// <summary>
        /// Wrapped literal style puts the request inside an element named after the operation.
        /// IsNullable lets a nil reply element come back as a null Desconectado.
        /// </summary>
        [SoapDocumentMethodAttribute("http://aldevel-software.com/remoting.1/RetornarObjeto", RequestNamespace = "http://aldevel-software.com/remoting.1", ResponseNamespace = "http://aldevel-software.com/remoting.1", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElementAttribute("desconectado", IsNullable = true)]
        public Desconectado RetornarObjeto()
        {
            // The operation takes no parameters, so an empty argument array is sent. A SOAP fault
            // surfaces as an exception from Invoke, and results[0] holds the return value.
            object[] results = this.Invoke("RetornarObjeto", (new object[0]));
            return ((Desconectado)(results[0]));
        }

        public System.IAsyncResult BeginRetornarObjeto(System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("RetornarObjeto", (new object[0]), callback, asyncState);
        }

        /// <summary>
        /// Must receive the IAsyncResult from BeginRetornarObjeto; the cast has the same result as
        /// in the blocking call.
        /// </summary>
        public Desconectado EndRetornarObjeto(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((Desconectado)(results[0]));
        }

        [SoapDocumentMethodAttribute("http://aldevel-software.com/remoting.1/RetornarDataSet", RequestNamespace = "http://aldevel-software.com/remoting.1", ResponseNamespace = "http://aldevel-software.com/remoting.1", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet RetornarDataSet(bool atributos, int numeroFilas)
        {
            // Arguments are matched to this method's parameters by position, so their order must
            // stay atributos, then numeroFilas.
            object[] results = this.Invoke("RetornarDataSet", new object[] {
                        atributos,
                        numeroFilas});
            return ((DataSet)(results[0]));
        }

        public System.IAsyncResult BeginRetornarDataSet(bool atributos, int numeroFilas, System.AsyncCallback callback, object asyncState)
        {
            // The callback runs when the reply arrives; asyncState is handed back unchanged
            // through the IAsyncResult.
            return this.BeginInvoke("RetornarDataSet", new object[] {
                        atributos,
                        numeroFilas}, callback, asyncState);
        }

        public DataSet EndRetornarDataSet(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((DataSet)(results[0]));
        }

        [SoapDocumentMethodAttribute("http://aldevel-software.com/remoting.1/RetornarDatosDataSet", RequestNamespace = "http://aldevel-software.com/remoting.1", ResponseNamespace = "http://aldevel-software.com/remoting.1", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string RetornarDatosDataSet(bool atributos, int numeroFilas)
        {
            object[] results = this.Invoke("RetornarDatosDataSet", new object[] {
                        atributos,
                        numeroFilas});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginRetornarDatosDataSet(bool atributos, int numeroFilas, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("RetornarDatosDataSet", new object[] {
                        atributos,
                        numeroFilas}, callback, asyncState);
        }

        public string EndRetornarDatosDataSet(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        [SoapDocumentMethodAttribute("http://aldevel-software.com/remoting.1/RetornarColeccion", RequestNamespace = "http://aldevel-software.com/remoting.1", ResponseNamespace = "http://aldevel-software.com/remoting.1", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public object[] RetornarColeccion(int numeroObjetos)
        {
            object[] results = this.Invoke("RetornarColeccion", new object[] {
                        numeroObjetos});
            return ((object[])(results[0]));
        }

        public System.IAsyncResult BeginRetornarColeccion(int numeroObjetos, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("RetornarColeccion", new object[] {
                        numeroObjetos}, callback, asyncState);
        }

        public object[] EndRetornarColeccion(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((object[])(results[0]));
        }
    }

    /// <summary>
    /// The serializer fills each public field from an XML attribute rather than a child element. An
    /// attribute that is absent leaves value-type fields such as Casado, Saldo and FechaNacimiento
    /// at their defaults.
    /// </summary>
    [XmlTypeAttribute(Namespace = "http://aldevel-software.com/remoting.1")]
    public class Desconectado
    {
        [XmlAttributeAttribute()]
        public string Nombre;

        [XmlAttributeAttribute()]
        public string Apellidos;

        [XmlAttributeAttribute()]
        public System.DateTime FechaNacimiento;

        [XmlAttributeAttribute()]
        public bool Casado;

        [XmlAttributeAttribute()]
        public decimal Saldo;
    }
}
