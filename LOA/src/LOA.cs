/*
 * Loads bitmaps and sounds embedded as manifest resources and plays sounds through DirectSound.
 * ReturnBitmap looks up names in the assembly that defines this object's runtime type, while the
 * static sound methods use the executing assembly.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using Microsoft.DirectX.DirectSound;
namespace LOA{
	// Load Objects and Assets from an Assembly
	
	public class LOA{

		public LOA() {                
		}
	
		public Bitmap ReturnBitmap(string resBitmapName){

			//Note: This executes only when a bitmap is selected: Therfore, its not 
			//      kept in memeory.
			Stream str;
			str = this.GetType().Assembly.GetManifestResourceStream(resBitmapName);
			// If the name is not found, str is null and Image.FromStream throws.
			return (Bitmap)Image.FromStream(str);
		}

		public static void PlaySoundFromMemory(Device device, string ResName, int Volume, bool bSoundOn)
		{			

			// When sound is off, the method returns before any resource lookup or buffer creation.
			if (!bSoundOn) return;
	     
	        BufferDescription bufferDescription = new BufferDescription();
	        bufferDescription.ControlFrequency = true;
	        bufferDescription.ControlPan = true;
	        bufferDescription.ControlPositionNotify = true;
	        bufferDescription.ControlVolume = true;
	        bufferDescription.LocateInSoftware = true;

			Assembly thisExe;
			thisExe = System.Reflection.Assembly.GetExecutingAssembly();

			Stream str;
			str = thisExe.GetManifestResourceStream(ResName);
			// Failures while creating or playing the buffer are written to the console rather than
			// passed to the caller.
			try
			{
				SecondaryBuffer sound;
				int attenuation;
				sound		= new SecondaryBuffer(str, bufferDescription, device);
				// Maps Volume 0–100 to attenuation in hundredths of a decibel: 100 gives 0, 50
				// gives -4000, and 0 gives -8000.
				attenuation = (100 - Volume) * -8000/100;
				sound.Volume = attenuation;
				sound.Play(0, BufferPlayFlags.Default);
			}
			catch (Exception e)
			{
				Console.WriteLine("***Error.  LOA failed with:" + ResName + ". Exception: " + e.ToString());
			}
		}


		public static void VerifySoundExistsInMemory(string ResName)
		{
			Assembly thisExe;
			thisExe = System.Reflection.Assembly.GetExecutingAssembly();
			try
			{
				Stream str;
				str = thisExe.GetManifestResourceStream(ResName);
				// A missing resource is only reported; nothing is thrown or returned.
				if (str == null)
				{
					Console.WriteLine("***Error[LOA]. No resource: " + ResName);
				}
			}
			catch 
			{
				Console.WriteLine("***Error in LOA. Exception in resource: " + ResName);
			}
		}


	}
}
