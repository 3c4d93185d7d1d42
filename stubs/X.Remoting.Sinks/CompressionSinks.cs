// Sustituto ( stand-in ) de la biblioteca externa de compresión X.Remoting.Sinks, que ningún registro sirve.
// Comprime con GZip el cuerpo de cada mensaje de remoting y lo marca en la cabecera de transporte Content-Type.
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;

namespace X.Remoting.Sinks
{
	static class Compresion
	{
		// La marca va en Content-Type : el alojamiento http de Mono sólo pasa al servidor unas pocas cabeceras conocidas
		const string Marca = "; x-compress=gzip";

		public static void Marcar ( ITransportHeaders cabeceras )
		{
			cabeceras["Content-Type"] = cabeceras["Content-Type"] + Marca;
		}

		/// <summary>
		/// Quita la marca y dice si estaba
		/// </summary>
		public static bool Desmarcar ( ITransportHeaders cabeceras )
		{
			string tipo = cabeceras == null ? null : cabeceras["Content-Type"] as string;

			if ( tipo == null || !tipo.Contains ( Marca ) )
				return false;

			cabeceras["Content-Type"] = tipo.Replace ( Marca , "" );
			return true;
		}

		public static Stream Comprimir ( Stream origen )
		{
			MemoryStream destino = new MemoryStream ();

			using ( GZipStream gzip = new GZipStream ( destino , CompressionMode.Compress , true ) )
				origen.CopyTo ( gzip );

			destino.Position = 0;
			return destino;
		}

		public static Stream Descomprimir ( Stream origen )
		{
			MemoryStream destino = new MemoryStream ();

			using ( GZipStream gzip = new GZipStream ( origen , CompressionMode.Decompress ) )
				gzip.CopyTo ( destino );

			destino.Position = 0;
			return destino;
		}
	}

	public class CompressionClientSinkProvider : IClientChannelSinkProvider
	{
		public IClientChannelSinkProvider Next { get; set; }

		public IClientChannelSink CreateSink ( IChannelSender channel , string url , object remoteChannelData )
		{
			return new CompressionClientSink ( Next.CreateSink ( channel , url , remoteChannelData ) );
		}
	}

	class CompressionClientSink : BaseChannelSinkWithProperties, IClientChannelSink
	{
		public IClientChannelSink NextChannelSink { get; }

		public CompressionClientSink ( IClientChannelSink siguiente )
		{
			NextChannelSink = siguiente;
		}

		public void ProcessMessage ( IMessage msg , ITransportHeaders requestHeaders , Stream requestStream , out ITransportHeaders responseHeaders , out Stream responseStream )
		{
			Compresion.Marcar ( requestHeaders );
			NextChannelSink.ProcessMessage ( msg , requestHeaders , Compresion.Comprimir ( requestStream ) , out responseHeaders , out responseStream );

			if ( Compresion.Desmarcar ( responseHeaders ) )
				responseStream = Compresion.Descomprimir ( responseStream );
		}

		public void AsyncProcessRequest ( IClientChannelSinkStack sinkStack , IMessage msg , ITransportHeaders headers , Stream stream )
		{
			Compresion.Marcar ( headers );
			sinkStack.Push ( this , null );
			NextChannelSink.AsyncProcessRequest ( sinkStack , msg , headers , Compresion.Comprimir ( stream ) );
		}

		public void AsyncProcessResponse ( IClientResponseChannelSinkStack sinkStack , object state , ITransportHeaders headers , Stream stream )
		{
			sinkStack.AsyncProcessResponse ( headers , Compresion.Desmarcar ( headers ) ? Compresion.Descomprimir ( stream ) : stream );
		}

		public Stream GetRequestStream ( IMessage msg , ITransportHeaders headers )
		{
			return null;
		}
	}

	public class CompressionServerSinkProvider : IServerChannelSinkProvider
	{
		public CompressionServerSinkProvider ( IDictionary properties , ICollection providerData )
		{
		}

		public IServerChannelSinkProvider Next { get; set; }

		public IServerChannelSink CreateSink ( IChannelReceiver channel )
		{
			return new CompressionServerSink ( Next.CreateSink ( channel ) );
		}

		public void GetChannelData ( IChannelDataStore channelData )
		{
		}
	}

	class CompressionServerSink : BaseChannelSinkWithProperties, IServerChannelSink
	{
		public IServerChannelSink NextChannelSink { get; }

		public CompressionServerSink ( IServerChannelSink siguiente )
		{
			NextChannelSink = siguiente;
		}

		public ServerProcessing ProcessMessage ( IServerChannelSinkStack sinkStack , IMessage requestMsg , ITransportHeaders requestHeaders , Stream requestStream , out IMessage responseMsg , out ITransportHeaders responseHeaders , out Stream responseStream )
		{
			bool marcado = Compresion.Desmarcar ( requestHeaders );

			if ( marcado )
				requestStream = Compresion.Descomprimir ( requestStream );

			sinkStack.Push ( this , marcado );
			ServerProcessing resultado = NextChannelSink.ProcessMessage ( sinkStack , requestMsg , requestHeaders , requestStream , out responseMsg , out responseHeaders , out responseStream );

			if ( resultado == ServerProcessing.Complete )
			{
				sinkStack.Pop ( this );

				if ( marcado )
				{
					Compresion.Marcar ( responseHeaders );
					responseStream = Compresion.Comprimir ( responseStream );
				}
			}

			return resultado;
		}

		public void AsyncProcessResponse ( IServerResponseChannelSinkStack sinkStack , object state , IMessage msg , ITransportHeaders headers , Stream stream )
		{
			if ( (bool) state )
			{
				Compresion.Marcar ( headers );
				stream = Compresion.Comprimir ( stream );
			}

			sinkStack.AsyncProcessResponse ( msg , headers , stream );
		}

		public Stream GetResponseStream ( IServerResponseChannelSinkStack sinkStack , object state , IMessage msg , ITransportHeaders headers )
		{
			return null;
		}
	}
}
