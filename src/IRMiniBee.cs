/*
 * Sends commands through IRShield with an 18-bit payload: send packs lr, ud, tr and ch plus a
 * 4-bit sum into two bytes and leaves the third at zero.
 */
using System.IO.Ports;

namespace ir_kit {
    public class IRMiniBee:IRShield {
		public IRMiniBee(SerialPort p):base(p){
			pkt.header_h = 0x69;
			pkt.header_l = 0x5f;

			pkt.data1_h = 0x2e;
			pkt.data1_l = 0x20;

			pkt.data0_h = 0x1e;
			pkt.data0_l = 0x12;

			pkt.trailer_h = 0x17;
			pkt.trailer_l = 0x26;

			pkt.alloc_data(18);
		}

		public void send(byte ch,byte ud,byte lr,byte tr){
			if( ud>0 ){
				// cs is the low four bits of the sum. Example: 1+10+2+1 = 14 gives 0x0E in the low
				// nibble of data[1].
				byte cs = (byte) ( (lr+ud+tr+ch) & 0x0f);
				pkt.data[0] = (byte) ((lr << 5) | (ud & 0x1f));
				pkt.data[1] = (byte) ((tr << 6) | ( (ch&0x03) << 4)  | cs);
				pkt.data[2] = 0;
			}else{
				pkt.data[0] = pkt.data[1] =pkt.data[2] = 0;
			}
			send(pkt);
			
		}
	}
}
