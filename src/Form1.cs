/*
 * A Windows Forms window drives an infrared shield and reads a brain-band headset over serial
 * ports. Open builds one SerialPort and hands it to the IRShield, IRFalcon and IRMiniBee wrappers,
 * and only then enables the shield group box, so the shield handlers run only after a port has
 * been opened. Frames that are received or loaded go into a list that lines up with the list box,
 * which is how Send picks a frame. A separate BrainBandParser is polled by a timer that runs only
 * while the parser is live.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;

namespace ir_kit {
	public partial class Form1 : Form {
		/// <summary>
		/// Shared by the three wrappers; reopening closes the old port before new wrappers are
		/// built on the new one.
		/// </summary>
		private SerialPort port;
		private IRShield shield;
		private IRFalcon falcon;
		private IRMiniBee minibee;
		private BrainBandParser band;
		/// <summary>
		/// Kept index-for-index with frameList items, so the list box selection is the index used
		/// by Send.
		/// </summary>
		private List<IRPacket> frames = new List<IRPacket>();

		public Form1(){
			InitializeComponent();
		}

		/// <summary>
		/// Multiline TextBoxes break lines only on "\r\n", so bare newlines from ToString are
		/// widened.
		/// </summary>
		private void show(string s){
			outputBox.Text = s.Replace("\n", "\r\n");
		}

		private void add(IRPacket p){
			frames.Add(p);
			// Items.Add returns the new row's index; selecting it makes the newest frame the one
			// Send uses. The label number is 1-based because Count is read after the add.
			frameList.SelectedIndex = frameList.Items.Add("#" + frames.Count + " LEN:" + p.len);
		}

		private void openButton_Click(object sender, EventArgs e){
			// Disabled first, so a failed open leaves the shield buttons off.
			shieldBox.Enabled = false;
			try{
				if(port != null) port.Close();
				// A non-numeric baud makes int.Parse throw, and the message is shown by the catch.
				port = new SerialPort(portBox.Text, int.Parse(baudBox.Text));
				// Reads give up after 500 ms rather than blocking the UI thread indefinitely.
				port.ReadTimeout = 500;
				port.Open();
				shield = new IRShield(port);
				falcon = new IRFalcon(port);
				minibee = new IRMiniBee(port);
				shieldBox.Enabled = true;
				show("Opened " + port.PortName);
			}catch(Exception ex){
				show(ex.Message);
			}
		}

		private void receiveButton_Click(object sender, EventArgs e){
			try{
				// Returns null when nothing arrives, and throws on a checksum error, as the tests
				// show.
				IRPacket p = shield.receive();
				if(p == null){
					show("Nothing received.");
					return;
				}
				add(p);
				show(p.ToString());
			}catch(Exception ex){
				show(ex.Message);
			}
		}

		private void sendButton_Click(object sender, EventArgs e){
			if(frameList.SelectedIndex < 0){
				show("Select a frame to send.");
				return;
			}
			// The result is shown raw: the tests show the bit count after a matching ack, -1 after
			// a wrong ack and 0 for an empty packet.
			show("send returned " + shield.send(frames[frameList.SelectedIndex], true));
		}

		private void saveButton_Click(object sender, EventArgs e){
			if(saveFileDialog1.ShowDialog() != DialogResult.OK) return;
			try{
				IRPacket.save(saveFileDialog1.FileName, frames.ToArray());
				show("Saved " + frames.Count + " frames.");
			}catch(Exception ex){
				show(ex.Message);
			}
		}

		private void loadButton_Click(object sender, EventArgs e){
			if(openFileDialog1.ShowDialog() != DialogResult.OK) return;
			try{
				IRPacket[] ps = IRPacket.load(openFileDialog1.FileName);
				// An empty file yields null, and the current frames are left untouched.
				if(ps == null){
					show("No frames in the file.");
					return;
				}
				// Both are cleared together so that indices stay aligned; add then reselects the
				// last loaded frame.
				frames.Clear();
				frameList.Items.Clear();
				foreach(var p in ps) add(p);
				show("Loaded " + ps.Length + " frames.");
			}catch(Exception ex){
				show(ex.Message);
			}
		}

		private void falconButton_Click(object sender, EventArgs e){
			// The designer ranges keep the values in bounds for the casts: ch 0..3, ud 0..63, and
			// fb, lr and tr -15..15 for sbyte.
			falcon.send((byte)falconCh.Value, (byte)falconUd.Value, (sbyte)falconFb.Value, (sbyte)falconLr.Value, (sbyte)falconTr.Value);
			show(falcon.pkt.ToString());
		}

		private void beeButton_Click(object sender, EventArgs e){
			// The designer bounds are ch 0..3, ud 0..31, lr 0..7 and tr 0..3.
			minibee.send((byte)beeCh.Value, (byte)beeUd.Value, (byte)beeLr.Value, (byte)beeTr.Value);
			show(minibee.pkt.ToString());
		}

		private void connectButton_Click(object sender, EventArgs e){
			// The timer is stopped and the old parser closed first, so no tick reads a closed
			// parser; if construction throws, the timer stays off.
			bandTimer.Enabled = false;
			if(band != null) band.close();
			try{
				band = new BrainBandParser(bandPortBox.Text);
				bandTimer.Enabled = true;
				bandBox.Text = "Connected to " + bandPortBox.Text;
			}catch(Exception ex){
				bandBox.Text = ex.Message;
			}
		}

		private void bandTimer_Tick(object sender, EventArgs e){
			try{
				// The text is redrawn only when update reports a freshly parsed packet.
				if(band.update()) bandBox.Text = band.ToString().Replace("\n", "\r\n");
			}catch(Exception ex){
				bandBox.Text = ex.Message;
			}
		}

		private void Form1_FormClosing(object sender, FormClosingEventArgs e){
			if(band != null) band.close();
		}
	}
}
