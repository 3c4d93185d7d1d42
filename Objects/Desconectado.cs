using System;
using System.Xml.Serialization;

namespace Aldevel.Remoting.Articulo1.Objects
{
	/// <summary>
	/// Persona que viaja por valor ( desconectada del servidor ).
	/// En el servicio web sus valores se codifican como atributos xml
	/// </summary>
	[Serializable]
	public class Desconectado
	{
		[XmlAttribute]
		public string Nombre { get; set; }

		[XmlAttribute]
		public string Apellidos { get; set; }

		[XmlAttribute]
		public DateTime FechaNacimiento { get; set; }

		[XmlAttribute]
		public bool Casado { get; set; }

		/// <summary>
		/// Construye la persona que corresponde a un índice, para que cada fila sea distinta
		/// </summary>
		internal static Desconectado Crear ( int indice )
		{
			Desconectado persona = new Desconectado ();

			persona.Nombre = "Nombre " + ( indice + 1 );
			persona.Apellidos = "Apellido " + ( indice + 1 ) + " Apellido " + ( indice + 2 );
			persona.FechaNacimiento = new DateTime ( 1960 , 1 , 1 ).AddDays ( indice * 97 );
			persona.Casado = indice % 2 == 1;

			return persona;
		}
	}
}
