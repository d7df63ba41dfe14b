/*
 * Static helpers that pipe one stream through a BZip2 input or output stream into another, copying
 * with a 4096-byte buffer. With isStreamOwner set, both streams are closed afterwards: the wrapped
 * one by the BZip2 stream, the other in finally.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Core;

namespace ICSharpCode.SharpZipLib.BZip2
{
	public static class BZip2
	{
		#region Compress/Decompress using Streams
		public static void Decompress(Stream inStream, Stream outStream, bool isStreamOwner)
		{
			if ( inStream == null || outStream == null ) {
				throw new Exception("Null Stream");
			}
			
			try {
				using ( BZip2InputStream bzipInput = new BZip2InputStream(inStream) ) {
					
					bzipInput.IsStreamOwner = isStreamOwner;
					StreamUtils.Copy(bzipInput, outStream, new byte[4096]);
				}
			}
			finally {
				// This runs even if the copy throws, so an owned outStream is closed on failure
				// too.
				if ( isStreamOwner ) {
					// inStream is closed by the BZip2InputStream if stream owner
					outStream.Close();
				}
			}
		}
		
		public static void Compress(Stream inStream, Stream outStream, bool isStreamOwner, int level)
		{
			if ( inStream == null || outStream == null ) {
				throw new Exception("Null Stream");
			}
			
			try {
				// level is passed straight to BZip2OutputStream.
				using ( BZip2OutputStream bzipOutput = new BZip2OutputStream(outStream, level) ) {
					bzipOutput.IsStreamOwner = isStreamOwner;
					StreamUtils.Copy(inStream, bzipOutput, new byte[4096]);
				}
			}
			finally {
				if ( isStreamOwner ) {
					// outStream is closed by the BZip2OutputStream if stream owner
					inStream.Close();
				}
			}
		}
		#endregion
	}
}
