/*
 * Each pair gets a new GUID-named temp directory so concurrent tests get distinct link paths;
 * socat links two raw, no-echo ptys there, and the constructor waits up to about 3 s for both
 * links to appear.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace ir_kit {
	/// <summary>
	/// A socat pseudo-terminal pair: the program opens Host, and a test plays the device on Device.
	/// </summary>
	class Pty : IDisposable {
		public string Host, Device;
		private Process socat;

		public Pty(){
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Host = Path.Combine(dir, "host");
			Device = Path.Combine(dir, "device");
			socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + Host + " pty,raw,echo=0,link=" + Device){ UseShellExecute = false });
			for(int i = 0; i < 300 && !(File.Exists(Host) && File.Exists(Device)); ++i) Thread.Sleep(10);
		}

		public static SerialPort open(string path, int baud = 9600){
			var p = new SerialPort(path, baud);
			// Tests reading a silent end throw after 500 ms instead of hanging.
			p.ReadTimeout = 500;
			p.Open();
			return p;
		}

		public void Dispose(){
			// Killing socat tears down both pseudo-terminals.
			socat.Kill();
		}
	}
}
