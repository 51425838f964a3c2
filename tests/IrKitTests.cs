/*
 * xUnit tests drive the IR wrappers, IRPacket files and BrainBandParser through a socat
 * pseudo-terminal pair. The code under test opens Host, and the test acts as the device on Device.
 * Helpers read exact byte counts, wait for written bytes to reach the host, and answer sends with
 * an ack from a background task. Frames are compared byte for byte against fixed expectations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace ir_kit {
	public class IrKitTests {
		// A learned frame: header 0x123/0x45, timings 0x10 to 0x14, trailer_l 0xff, 16 bits AB CD.
		static readonly byte[] frame = {255, 0x01, 0x23, 0x00, 0x45, 0x10, 0x11, 0x12, 0x13, 0x14, 0xff, 0x00, 0x10, 0xab, 0xcd, 0x4a};

		static IRPacket packet(){
			var p = new IRPacket();
			p.header_h = 0x123;
			p.header_l = 0x45;
			p.data1_h = 0x10;
			p.data1_l = 0x11;
			p.data0_h = 0x12;
			p.data0_l = 0x13;
			p.trailer_h = 0x14;
			p.trailer_l = 0xff;
			p.alloc_data(16);
			p.data[0] = 0xab;
			p.data[1] = 0xcd;
			return p;
		}

		static byte[] read(SerialPort dev, int n){
			var b = new byte[n];
			// Read may return fewer bytes than asked for, so the loop runs until n bytes are in; a
			// silent device makes Read throw after the 500 ms timeout.
			for(int got = 0; got < n; ) got += dev.Read(b, got, n - got);
			return b;
		}

		static void write(SerialPort host, SerialPort dev, params byte[] bs){
			dev.Write(bs, 0, bs.Length);
			// Waits up to about one second (100 × 10 ms) until the host sees every byte, so a
			// following receive finds the whole frame.
			for(int i = 0; i < 100 && host.BytesToRead < bs.Length; ++i) Thread.Sleep(10);
		}

		// The device end reads the whole frame and, after the time it takes to send it as IR, answers with ack.
		static int sendAcked(IRShield shield, SerialPort dev, byte ack){
			// The device runs on another task because send blocks on this thread waiting for the
			// ack.
			var t = Task.Run(() => {
				var got = read(dev, frame.Length);
				Thread.Sleep(50);
				dev.Write(new byte[]{ack}, 0, 1);
				return got;
			});
			int r = shield.send(packet(), true);
			// Result waits for the device task and rethrows its failures.
			Assert.Equal(frame, t.Result);
			return r;
		}

		[Fact]
		public void shieldSendsAFrameAndChecksItsAck(){
			using(var pty = new Pty())
			using(var host = Pty.open(pty.Host))
			using(var dev = Pty.open(pty.Device)){
				var shield = new IRShield(host);
				// An ack of 0x4a, the frame's final byte, gives the bit count 16; an ack of 0x4b
				// gives -1.
				Assert.Equal(16, sendAcked(shield, dev, 0x4a));
				Assert.Equal(-1, sendAcked(shield, dev, 0x4b));
				// With reads never timing out, the 50 ms delay before the ack must still succeed.
				host.ReadTimeout = SerialPort.InfiniteTimeout;
				Assert.Equal(16, sendAcked(shield, dev, 0x4a));
				// An empty packet returns 0, and the check below confirms nothing reached the
				// device.
				Assert.Equal(0, shield.send(new IRPacket(), true));
				Thread.Sleep(100);
				Assert.Equal(0, dev.BytesToRead);
			}
		}

		[Fact]
		public void falconSendsItsFrame(){
			using(var pty = new Pty())
			using(var host = Pty.open(pty.Host))
			using(var dev = Pty.open(pty.Device)){
				var falcon = new IRFalcon(host);
				falcon.send(1, 20, 3, 2, 1);
				Assert.Equal(new byte[]{255, 0x00, 0x5a, 0x00, 0x1b, 0x3d, 0x1b, 0x21, 0x1b, 0x21, 0x26, 0x00, 0x17, 0x54, 0x32, 0xe2, 0xcf}, read(dev, 17));
				falcon.send(1, 0, 3, 2, 1);
				// The whole 17-byte frame is read so that the next one starts aligned; only its
				// last four bytes are compared.
				Assert.Equal(new byte[]{0, 0, 0, 0x67}, read(dev, 17).Skip(13));
			}
		}

		[Fact]
		public void falconSendsNegativeValues(){
			using(var pty = new Pty())
			using(var host = Pty.open(pty.Host))
			using(var dev = Pty.open(pty.Device)){
				// fb and tr are negative here, against the otherwise identical first frame of the
				// test above.
				new IRFalcon(host).send(1, 20, -3, 2, -1);
				Assert.Equal(new byte[]{0x54, 0x32, 0x42, 0x2f}, read(dev, 17).Skip(13));
			}
		}

		[Fact]
		public void miniBeeSendsItsFrame(){
			using(var pty = new Pty())
			using(var host = Pty.open(pty.Host))
			using(var dev = Pty.open(pty.Device)){
				var bee = new IRMiniBee(host);
				bee.send(1, 10, 1, 2);
				Assert.Equal(new byte[]{255, 0x00, 0x69, 0x00, 0x5f, 0x2e, 0x20, 0x1e, 0x12, 0x17, 0x26, 0x00, 0x12, 0x2a, 0x9e, 0x00, 0x5d}, read(dev, 17));
				bee.send(1, 0, 1, 2);
				Assert.Equal(new byte[]{0, 0, 0, 0x95}, read(dev, 17).Skip(13));
			}
		}

		[Fact]
		public void shieldReceivesALearnedFrame(){
			using(var pty = new Pty())
			using(var host = Pty.open(pty.Host))
			using(var dev = Pty.open(pty.Device)){
				var shield = new IRShield(host);
				write(host, dev, frame);
				var p = shield.receive();
				Assert.Equal(new[]{0x123, 0x45, 0x10, 0x11, 0x12, 0x13, 0x14, 0xff, 16}, new[]{p.header_h, p.header_l, p.data1_h, p.data1_l, p.data0_h, p.data0_l, p.trailer_h, p.trailer_l, p.len});
				Assert.Equal(new byte[]{0xab, 0xcd}, p.data);
			}
		}

		[Fact]
		public void shieldReceiveRejectsBadInput(){
			using(var pty = new Pty())
			using(var host = Pty.open(pty.Host))
			using(var dev = Pty.open(pty.Device)){
				var shield = new IRShield(host);
				// Nothing was written, so receive returns null once the read times out.
				Assert.Null(shield.receive());
				var bad = (byte[])frame.Clone();
				// Only the final byte changes, from 0x4a to 0x4b.
				bad[15] = 0x4b;
				write(host, dev, bad);
				Assert.Equal("checksum error", Assert.Throws<Exception>(() => shield.receive()).Message);
				// A lone byte after the rejected frame yields null rather than a frame or an
				// error.
				write(host, dev, 0x4a);
				Assert.Null(shield.receive());
			}
		}

		[Fact]
		public void packetsAreSavedAndLoaded(){
			string f = Path.GetTempFileName();
			var a = packet();
			var b = packet();
			b.header_h = 900;
			// data[2] being writable shows that 23 bits take at least three bytes.
			b.alloc_data(23);
			b.data[2] = 0x42;
			IRPacket.save(f, new[]{a, b});
			var ps = IRPacket.load(f);
			// Packets are compared through ToString, which covers every field and the data.
			Assert.Equal(new[]{a.ToString(), b.ToString()}, ps.Select(p => p.ToString()));

			File.WriteAllText(f, "IPPACKET002\nHH:1 \n");
			Assert.Equal("Invalid format", Assert.Throws<Exception>(() => IRPacket.load(f)).Message);
			File.WriteAllText(f, "");
			Assert.Null(IRPacket.load(f));
		}

		// Two 170 sync bytes, the length, the payload and the inverted low byte of its sum.
		static void packetTo(SerialPort dev, BrainBandParser band, bool good, params byte[] payload){
			var bs = new List<byte>{170, 170, (byte)payload.Length};
			bs.AddRange(payload);
			// The complement of the int sum is cast to its low byte; XOR with 1 corrupts the
			// checksum when good is false.
			bs.Add((byte)(~payload.Sum(x => x) ^ (good ? 0 : 1)));
			dev.Write(bs.ToArray(), 0, bs.Count);
			// Polls update for up to about one second; a bad packet never returns true, so the
			// loop runs out.
			for(int i = 0; i < 100 && !band.update(); ++i) Thread.Sleep(10);
		}

		[Fact]
		public void brainBandReadsItsValues(){
			using(var pty = new Pty())
			using(var dev = Pty.open(pty.Device, 57600)){
				var band = new BrainBandParser(pty.Host);
				try{
					// Codes 0x02, 0x04 and 0x05 carry one byte each. 0x80 carries 0xff 0xfe, read
					// as -2. 0x83 carries eight 3-byte big-endian values, so 1, 0, 2 gives 65536 +
					// 2 = 65538.
					packetTo(dev, band, true, 0x02, 25, 0x04, 50, 0x05, 60, 0x80, 0x02, 0xff, 0xfe,
						0x83, 24, 0, 0, 1, 1, 0, 2, 2, 0, 3, 3, 0, 4, 4, 0, 5, 5, 0, 6, 6, 0, 7, 7, 0, 8);
					Assert.Equal(new[]{25, 50, 60, 1, 65538, 131075, 196612, 262149, 327686, 393223, 458760, 1, 458760, 1, -2},
						new[]{band.SignalQuality, band.Attention, band.Meditation, band.Delta, band.Theta, band.LowAlpha, band.HighAlpha,
							band.LowBeta, band.HighBeta, band.LowGamma, band.MidGamma, band.MinPower, band.MaxPower, band.RawIndex, band.RawData[1]});
				}finally{
					// Closing in finally releases the parser's port even when an assert fails.
					band.close();
				}
			}
		}

		[Fact]
		public void brainBandSkipsBadPackets(){
			using(var pty = new Pty())
			using(var dev = Pty.open(pty.Device, 57600)){
				var band = new BrainBandParser(pty.Host);
				try{
					packetTo(dev, band, true, 0x04, 50, 0x05, 60);
					// The corrupted packet is ignored, so both values stay at 50 and 60.
					packetTo(dev, band, false, 0x04, 99, 0x05, 99);
					Assert.Equal(new[]{50, 60}, new[]{band.Attention, band.Meditation});
					// Attention takes 70, but the 0x05, 80 after the 0x07 code is not applied as
					// meditation.
					packetTo(dev, band, true, 0x04, 70, 0x07, 0x05, 80);
					Assert.Equal(new[]{70, 60}, new[]{band.Attention, band.Meditation});
				}finally{
					band.close();
				}
			}
		}
	}
}
