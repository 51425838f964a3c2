/*
 * Sends commands through IRShield: the constructor fixes the timing fields and a 23-bit payload,
 * and send packs ch, ud and the signed values fb, lr and tr into three bytes before transmitting.
 */
using System;
using System.IO.Ports;

namespace ir_kit {
    public class IRFalcon:IRShield {
		public IRFalcon(SerialPort p):base(p){
			pkt.header_h = 0x5a;
			pkt.header_l = 0x1b;

			pkt.data1_h = 0x3d;
			pkt.data1_l = 0x1b;

			pkt.data0_h = 0x21;
			pkt.data0_l = 0x1b;

			pkt.trailer_h = 0x21;
			pkt.trailer_l = 0x26;

			pkt.alloc_data(23);
		}

		public void send(byte ch,byte ud,sbyte fb,sbyte lr,sbyte tr){
			if( ud>0 ){
				// The top two bits hold ch and the low six hold ud. The magnitudes of fb and lr
				// share data[1], and tr sits in bits 1 to 4 of data[2]. The signs become bits 7, 6
				// and 5; a zero fb counts as positive, while lr and tr need to be above zero. A ud
				// of 0 sends three zero bytes.
				pkt.data[0] = (byte) ((ch << 6) | (ud & 0x3f));
				pkt.data[1] = (byte) ((Math.Abs(fb) << 4) | (Math.Abs(lr) & 0x0f));
				pkt.data[2] = (byte) ((Math.Abs(tr) & 0x0f) << 1);
				if(fb>=0) pkt.data[2] |= 0x80;
				if(lr>0) pkt.data[2] |= 0x40;
				if(tr>0) pkt.data[2] |= 0x20;
			}else{
				pkt.data[0] = pkt.data[1] =pkt.data[2] = 0;
			}
			send(pkt);
			
		}
	}
}
