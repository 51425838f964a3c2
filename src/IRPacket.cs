/*
 * Describes one IR transmission: header and bit timing values, trailer values, a bit count len,
 * and the payload packed into whole bytes. checksum sums every field and payload byte into one
 * byte, which IRShield uses for both sending and receiving. save writes text blocks, each a marker
 * line followed by one "NAME:value" line per field and a hex payload line. load reads such blocks
 * back until the stream ends.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ir_kit {
    public class IRPacket {
        /// <summary>
        /// header_h and header_l are carried as two bytes each; the other timing fields as one.
        /// </summary>
        public int header_h;
        public int header_l;
        
		public int data1_h;
        public int data1_l;

        public int data0_h;
        public int data0_l;

        public int trailer_h;
        public int trailer_l;

		public int len;
		public byte[] data;

		public IRPacket(){
			header_h = header_l = 0;
			data1_h = data1_l = 0;
			data0_h = data0_l = 0;
			trailer_h = trailer_l = 0;
			len = 0;
			data = null;
		}

		public void alloc_data(int bits){
			len = bits;
			data = new byte[bytes()];
		}

		public int bytes(){
			// Rounds len up to whole bytes: 23 or 18 bits give 3, 8 gives 1, and 0 gives 1 because
			// -1/8 truncates to 0.
			return (len-1)/8 + 1;
		}

        public byte checksum() {
			// Each term is cast to byte, so the sum wraps modulo 256; the headers are split into
			// high and low bytes as IRShield.send writes them.
			byte chksum = (byte)( (byte)(header_h / 256) + (byte)(header_h & 0xff) + (byte)(header_l / 256) + (byte)(header_l & 0xff) 
				+ data1_h + data1_l + data0_h + data0_l + trailer_h + trailer_l);
			chksum += (byte)(len >> 8);
			chksum += (byte)(len & 0xff);
			
			// data must already be allocated, as alloc_data or load_one do.
			for(int i=0;i<bytes();++i){
				chksum += data[i];
			}
			return chksum;
        }

        public override string ToString() {
            string s = "";

            s += "HH:" + header_h + " \n";
            s += "HL:" + header_l + " \n";

            s += "D1H:" + data1_h + " \n";
            s += "D1L:" + data1_l + " \n";

            s += "D0H:" + data0_h + " \n";
            s += "D0L:" + data0_l + " \n";

            s += "TH:" + trailer_h + " \n";
            s += "TL:" + trailer_l + " \n";

            s += "LEN:" + len + " \n";
            // Hex pairs separated by spaces, the format that load_one reads back.
            for (int i = 0; data != null && i < bytes(); ++i) {
                s += data[i].ToString("X2") + " ";
            }
            return s;
        }

		//
		// save
		//
		public void save(string fname){
			// An existing file is overwritten.
			StreamWriter sw = new StreamWriter(fname);
			save(sw);
			sw.Close();
		}

		public void save(TextWriter w){

			// Each block is 11 lines: the marker, nine field lines, and the payload line ended
			// here.
			w.Write("IPPACKET001\n");
			w.Write(ToString());
			w.Write("\n");
		}

		//
		// save array
		//
		public static void save(string fname,IRPacket[] ps){
			StreamWriter sw = new StreamWriter(fname);
			foreach(var p in ps) p.save(sw);
			sw.Close();
		}

		//
		// load
		//
		private static IRPacket load_one(TextReader sr){
			string line;
			IRPacket p = new IRPacket();
			// Reads exactly 11 lines; a null at any line returns null, so a truncated final block
			// is dropped.
			for( int i=0;i<11;++i){
				line = sr.ReadLine();
				if(line == null) return null;

				switch(i){
				case 0:	
					if(line != "IPPACKET001"){
						throw new Exception("Invalid format");
					}
					break;
				// Splitting "HH:90 " on ':' and ' ' gives "HH", "90", "", so index 1 is the value.
				case 1:	p.header_h = int.Parse(line.Split(new char[]{':',' '})[1]);	break;
				case 2:	p.header_l = int.Parse(line.Split(new char[]{':',' '})[1]);	break;
				case 3:	p.data1_h =  int.Parse(line.Split(new char[]{':',' '})[1]);	break;
				case 4:	p.data1_l =  int.Parse(line.Split(new char[]{':',' '})[1]);	break;
				case 5:	p.data0_h =  int.Parse(line.Split(new char[]{':',' '})[1]);	break;
				case 6:	p.data0_l =  int.Parse(line.Split(new char[]{':',' '})[1]);	break;
				case 7:	p.trailer_h =int.Parse(line.Split(new char[]{':',' '})[1]);	break;
				case 8:	p.trailer_l =int.Parse(line.Split(new char[]{':',' '})[1]);	break;
				case 9: p.len =      int.Parse(line.Split(new char[]{':',' '})[1]);
					p.alloc_data(p.len);
					break;
				case 10:{
						// The trailing space leaves an empty last entry, which is ignored because
						// only bytes() entries are parsed.
						string[] ss = line.Split(new char[]{' '});
						for(int j=0;j<p.bytes();++j){
							p.data[j] = byte.Parse( ss[j] , System.Globalization.NumberStyles.HexNumber );
						}
					}
					break;
				}
			}
			return p;
		}

		public static IRPacket[] load(string fname){
			List<IRPacket> l = new List<IRPacket>();
			StreamReader sr = new StreamReader(fname);
			IRPacket p;
			try{
				while( (p = load_one( sr )) != null){
					l.Add(p);
				}
			}finally{
				sr.Close();
			}
			// An empty file yields null rather than an empty array.
			return (l.Count == 0) ? null : l.ToArray();
		}
    }
}
