/*
 * Sends and receives IRPacket frames over a serial port. A frame is a 255 start byte, the two
 * headers as two bytes each, six one-byte timing values, a two-byte len, the payload, and the
 * checksum byte. read_data fills a local queue, and read_byte waits on it with a count-based
 * timeout. Subclasses fill pkt and call send.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;



namespace ir_kit {
    public class IRShield {
        private Queue<byte> fifo = new Queue<byte>();
        protected SerialPort port;
        public IRPacket pkt;

		public IRShield(SerialPort p){
			port = p;
			pkt = new IRPacket();
		}

		public int send(IRPacket p){
			return send(p,false);
		}

		public int send(IRPacket p,bool chk_ack){
			// Returns 0 without writing when there is no payload, -1 on an exception or ack
			// mismatch, and len otherwise.
			if( p.len<=0 || p.data == null ) return 0;

			List<byte> bs = new List<byte>();
			bs.Add(255);
			bs.Add((byte)(p.header_h >> 8) );
			bs.Add((byte)(p.header_h & 0xff) );
			bs.Add((byte)(p.header_l >> 8) );
			bs.Add((byte)(p.header_l & 0xff) );
			bs.Add((byte)(p.data1_h) );
			bs.Add((byte)(p.data1_l) );
			bs.Add((byte)(p.data0_h) );
			bs.Add((byte)(p.data0_l) );
			bs.Add((byte)(p.trailer_h) );
			bs.Add((byte)(p.trailer_l) );
			bs.Add((byte)(p.len >> 8) );
			bs.Add((byte)(p.len & 0xff) );


			for(int i=0;i<p.bytes();++i){
				bs.Add( p.data[i] );
			}
			byte chksum = p.checksum();
			bs.Add( chksum );

			try{
				// With ack checking, pending input is pulled in and then cleared, so the byte
				// compared to chksum arrives after this write.
				if(chk_ack) read_data();
				fifo.Clear();
				port.Write(bs.ToArray(),0,bs.Count);
				if( chk_ack && read_byte() != chksum ) return -1;
			}catch(Exception ){  
				return -1;
			}
			return p.len;
		}

		public IRPacket receive(){
			return receive(500);
		}
		
		/// <summary>
		/// Returns null when no input is waiting or the first byte is not 255. It throws on bad
		/// timings, a length outside 1 to 400, or a checksum mismatch.
		/// </summary>
		public IRPacket receive(int timeout){
			port.ReadTimeout = timeout;
			if(port.BytesToRead ==0 && fifo.Count == 0) return null;
			
			if(read_byte() != 255) return null;
			
			IRPacket p = new IRPacket();
			if(!receive_timings(p)) {
				throw new Exception("palse length error");
			}
			// The high byte is read first, because operands evaluate left to right.
			p.len = read_byte() * 256 + read_byte();
			if(p.len > 400 || p.len <= 0 ) {
				throw new Exception("out of length");
			}
			p.data = new byte[p.bytes()];
			for(int i=0;i<p.bytes();++i){
				p.data[i] = read_byte();
			}

			byte chksum = read_byte();
			if(chksum != p.checksum()){
				throw new Exception("checksum error");
			}
			return p;
		}

		private bool receive_timings(IRPacket p){
			// Fields are read in send order. Any zero rejects the frame, trailer_l must be 255,
			// and reading stops at the first failure.
			p.header_h = read_byte()*256+read_byte();
			if(p.header_h   == 0)	return false;
			p.header_l = read_byte()*256+read_byte();
			if(p.header_l   == 0) return false;
			p.data1_h  = read_byte();
			if(p.data1_h    == 0) return false;
			p.data1_l  = read_byte();
			if(p.data1_l    == 0) return false;
			p.data0_h  = read_byte();
			if(p.data0_h    == 0) return false;
			p.data0_l  = read_byte();
			if(p.data0_l    == 0) return false;
			p.trailer_h= read_byte();
			if(p.trailer_h  == 0) return false;
			p.trailer_l= read_byte();
			if(p.trailer_l != 0xff) return false; 
			return true;
		}

        private int read_data() {
            if (port.BytesToRead == 0) return 0;
            var data = new byte[port.BytesToRead];
            port.Read(data, 0, data.Length);
            foreach (var b in data) {
                fifo.Enqueue(b);
            }
            return data.Length;
        }

        private byte read_byte() {
            if (fifo.Count == 0) {
                for (int i = 0; read_data() == 0; ++i) {
                    // Under InfiniteTimeout this waits with no limit.
                    if (port.ReadTimeout != SerialPort.InfiniteTimeout && i > port.ReadTimeout) throw new Exception("serial read timeout");
                    System.Threading.Thread.Sleep(1);
                }
            }

            return fifo.Dequeue();
        }

    }
}
