/*
 * Reads a serial byte stream and finds packets that start with two 170 bytes. It checks each
 * payload against a checksum and decodes it into signal quality, attention, meditation, blink, raw
 * wave samples and eight EEG power bands. The constructor opens the port. update drains bytes
 * through a local queue that read_data fills, locks onto the sync pair, then passes the length
 * byte to inpacket (which reads payload and checksum) and to parsePacket (which fills the fields).
 * Raw samples go into a ring buffer that rawIndex indexes, and close or the finalizer shuts the
 * port.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;


namespace ir_kit {
	public class BrainBandParser {
		private SerialPort port;

		int latestByte;
		int lastByte;
		int lastPacket;

		bool inPacket;
		byte[] packetData;

		public int LastPacket{
			get{ return lastPacket; }
		}

		private int rawIndex;
		private int[] rawData;
		private int[] rawViewData;

		private int signalQuality;
		private int attention;
		private int meditation;

		private int blink;

		private int[] eegPower;

		private int MAX_PACKET_LENGTH = 170;
		private int EEG_POWER_BANDS = 8;
		private int RAW_DATA_LENGTH = 800;

		/// <summary>
		/// These start at the extremes so the first band value sets both; they then track every
		/// packet and are never reset.
		/// </summary>
		private int minPower = int.MaxValue;
		private int maxPower = int.MinValue;

		public int RawIndex{
			get{ return rawIndex; }
		}
		
		public int[] RawData{
			get{
				// The view is rebuilt on every read: sample i lands at slot rawIndex - i, wrapped
				// by adding 800, so each of the 800 slots is written once. Example: rawIndex 5 and
				// i 7 give k = -2 + 800 = 798.
				for(int i=0;i < RAW_DATA_LENGTH;++i){
					int k = rawIndex - i;
					if ( k < 0 ) k += RAW_DATA_LENGTH;

					rawViewData[k] = rawData[i];
				}
				return rawViewData;
			}
		}

		public int SignalQuality{
			get{ return signalQuality; }
		}

		public int Attention{
			get{ return attention; }
		}
		
		public int Meditation{
			get{ return meditation; }
		}


		public int Delta{
			get{ return eegPower[0];}
		}
		
		public int Theta{
			get{ return eegPower[1];}
		}
		
		public int LowAlpha{
			get{ return eegPower[2];}
		}
		
		public int HighAlpha{
			get{ return eegPower[3];}
		}
		
		public int LowBeta{
			get{ return eegPower[4];}
		}
		
		public int HighBeta{
			get{ return eegPower[5];}
		}
		
		public int LowGamma{
			get{ return eegPower[6];}
		}
		
		public int MidGamma{
			get{ return eegPower[7];}
		}

		public int MinPower{
			get{ return minPower; }
		}

		public int MaxPower{
			get{ return maxPower; }
		}

		public override string ToString(){
			string s = "";
			s += "Signal Quality: " + signalQuality + "\n";
			s += "Attention: " + attention + "\n";
			s += "Meditation: " + meditation + "\n";
			s += "Blink: " + blink + "\n";
			s += "Delta: " + eegPower[0] + "\n";
			s += "Theta: " + eegPower[1] + "\n";
			s += "Low Alpha: " + eegPower[2] + "\n";
			s += "High Alpha: " + eegPower[3] + "\n";
			s += "Low Beta: " + eegPower[4] + "\n";
			s += "High Beta: " + eegPower[5] + "\n";
			s += "Low Gamma: " + eegPower[6] + "\n";
			s += "Mid Gamma: " + eegPower[7];
			return s;
		}

	    private Queue<byte> fifo = new Queue<byte>();  
		
		public BrainBandParser(string p):this(p,57600){
		}
		
		public BrainBandParser(string p,int b){
			port = new  SerialPort(
				p,
				b,
				System.IO.Ports.Parity.None,
				8,
				System.IO.Ports.StopBits.One
			);
			if( port != null ){
				port.Handshake = System.IO.Ports.Handshake.None;
				
				// A 1 MiB driver buffer lets bursts wait until update drains them.
				port.ReadBufferSize = 1024*1024;
				port.Open();
				
				if(!port.IsOpen){
					throw new Exception("SerialPort can't open.");
				}
			}else{
				throw new Exception("SerialPort can't create.");
			}
			// lastByte starts at 0, so a single 170 byte cannot open a packet.
			latestByte = lastByte= lastPacket = 0;
			inPacket=false;
			packetData = new byte[MAX_PACKET_LENGTH];
			
			eegPower = new int[EEG_POWER_BANDS];

			rawIndex = 0;
			rawData = new int[RAW_DATA_LENGTH];
			rawViewData = new int[RAW_DATA_LENGTH];
		}

		/// <summary>
		/// The finalizer closes the port if close was not called first.
		/// </summary>
		~BrainBandParser(){
			close ();
		}
		
		public void close(){
			if(port!=null && port.IsOpen) port.Close();
		}

		/// <summary>
		/// Codes below 0x80 carry one value byte. Codes 0x80 and up carry a length byte, held in
		/// vLength, before the value. An unknown code rejects the packet, but fields parsed before
		/// it keep their new values.
		/// </summary>
		private bool parsePacket(int len){
			int excode = 0;
			int vLength = 0;
			for(int i=0;i<len;++i){
				// lastPacket keeps the most recent code seen, which LastPacket exposes.
				lastPacket = packetData[i];
				switch(lastPacket){


				case 0x02: // POOR_QUALITY
					// Single-byte codes take the following byte as the value through ++i, so the
					// loop resumes after it.
					signalQuality = packetData[++i];
					break;
				case 0x04: // ATTENTION
					attention = packetData[++i];
					break;
				case 0x05: // MEDITATION
					meditation = packetData[++i];
					break;
					
					// single bytes
				case 0x16: // Blink Strength
					blink = packetData[++i];
					break;
				case 0x55: // EXCODE
					// 0x55 is only counted and consumes no value byte.
					++excode;
					break;
					
					// multi byte
				case 0x80: // RAW wave
					// vLength is read here, but this case always consumes exactly two more bytes.
					vLength = packetData[++i];
					int rawwave = packetData[++i] << 8;
					rawwave |= packetData[++i];
					// The two bytes are read big-endian and folded to signed 16-bit. Example: 0xFF
					// 0xFE gives 65534 - 65536 = -2.
					if( rawwave >= 32768 ) rawwave -= 65536;
					rawData[rawIndex++] = rawwave;
					// The ring index wraps to 0 at 800.
					if( rawIndex >= RAW_DATA_LENGTH ) rawIndex = 0;
					break;
				case 0x83: // ASIC_EEG_POWER
					vLength = packetData[++i];
					// More than 24 bytes (8 bands of 3) prints an error and sets i to len, so the
					// loop ends; the method still returns true.
					if( vLength > EEG_POWER_BANDS*3 ){
						System.Console.WriteLine( "ERROR: VLENGTH TOO LARGE " + vLength );
						i = len;
						break;
					}
					
					for(int j=0;j<EEG_POWER_BANDS;++j){
						// Each band is three big-endian bytes. Example: 0x01 0x02 0x03 gives
						// 66051.
						eegPower[j] = packetData[++i]<<16;
						eegPower[j]|= packetData[++i]<<8;
						eegPower[j]|= packetData[++i];
						if( minPower > eegPower[j] ) minPower = eegPower[j];
						if( maxPower < eegPower[j] ) maxPower = eegPower[j];
					}
					break;
				default:
					return false;
				}
			}
			return true;
		}

		

		/// <summary>
		/// Stores len bytes into packetData while summing them, then returns the inverted low byte
		/// of the sum. Example: 0x04 + 0x32 = 0x36 gives 0xC9.
		/// </summary>
		private int getpayload(int len){
			int chksum = 0;
			for( int i=0;i<len;++i){
				chksum += packetData[i] = read_byte();
			}
			chksum &= 0xff;
			chksum = ~chksum & 0xff;
			return chksum;
		}
		
		private bool inpacket(int len){
			// An oversized length is rejected before any payload is read, so those bytes stay
			// queued for the sync search.
			if( len > MAX_PACKET_LENGTH ){
				System.Console.WriteLine("ERROR: PLENGTH TOO LARGE");
				return false;
			}
			int chksum = getpayload(len);
			// The byte right after the payload is the checksum.
			if(chksum != read_byte() ) return false;

			return true;
		}



		private  int read_data(){

			// Moves every byte waiting in the port into fifo and returns the count, or 0 when none
			// are waiting.
			if(port.BytesToRead == 0) return 0;
			var data = new byte[port.BytesToRead];
			port.Read(data,0,data.Length);
			foreach( var b in data){
				fifo.Enqueue(b);
			}
			return data.Length;
		}

		private  byte read_byte(){
			if(fifo.Count == 0){
				// Polls with 1 ms sleeps; the timeout is counted in loop passes against
				// ReadTimeout.
				for(int i=0;read_data() == 0;++i){
					if(i > port.ReadTimeout) throw new Exception("serial read timeout");	
					System.Threading.Thread.Sleep(1);
				}
			}
			
			return fifo.Dequeue();
		}

		public bool update(){
			bool ret = false;
			// Runs while bytes remain in either the port or the queue.
			while(port.BytesToRead>0 || fifo.Count>0){
				port.ReadTimeout = 100;
				latestByte = read_byte();
				if(inPacket){
					int pLength;
					// A further 170 in place of a length leaves packet mode. lastByte is then 170,
					// so one more 170 re-enters it.
					if(latestByte == 170){
						inPacket=false;
					}else{
						pLength = latestByte;
						if(inpacket(pLength)){
							if(parsePacket(pLength)){
								ret = true;
							}else{
								Console.WriteLine("ERROR: COULD NOT PARSE");
							}
						}else{  
							Console.WriteLine("ERROR: CHECKSUM");
						}
						// Returns true after one packet whether or not it passed, leaving the
						// remaining bytes for the next call.
						lastByte = latestByte = 0;
						return true;
					}
				}else{
					if(latestByte == 170){
						// Two consecutive 170 bytes mark the start of a packet.
						if(lastByte == 170){
							inPacket = true;
						}	
					}
				}
				lastByte = latestByte;				
			}
			
			return ret;
		}
	}
}
