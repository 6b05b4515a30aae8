/*
 * Bridges UDP traffic between a local endpoint and ElroZoTapi in both directions. Start binds a
 * UDP socket and runs a receive loop: WaitForData arms one receive, and OnReceive decodes the
 * datagram as UTF-8, forwards it as a VspMessage when it is valid, lists it, and arms the next
 * receive. Connect creates a connected UDP client that sends typed text and, while "Route From
 * Switch" is checked, the VSP messages and port status updates raised by ElroZoTapi. The
 * serverListening and clientConnected flags are the shared state; RefreshUI turns them into button
 * labels and field enabling.
 */
using System;
using System.Windows.Forms;

using System.Net;
using System.Net.Sockets;
using System.Text;

using System.Diagnostics;

using Lorritor.Shared.Code;

using Lorritor.CoreServices.ElroZo.Tapi;



namespace Lorritor.Applications.BrireNia.TestControls
{
  public partial class AndroidEmulatorView : UserControl
  {
    /// <summary>
    /// Holds the listener socket and its 2048-byte buffer, passed as async state so OnReceive can
    /// re-arm the same socket.
    /// </summary>
    private SocketData receiveData = null;
    private AsyncCallback receivedCallback = null;

    /// <summary>
    /// Endpoint the listener is bound to; OnReceive also reuses it as the initial value of the ref
    /// sender argument.
    /// </summary>
    private IPEndPoint ipLocal;
    public Socket m_socListener;
    private Socket m_socClient;

    private bool serverListening = false;
    private bool clientConnected = false;

    public AndroidEmulatorView()
    {
      InitializeComponent();

      this.textBoxOutgoingIPAddress.Text = "127.0.0.1";
      this.textBoxOutgoingPort.Text     = "5800";

      this.textBoxIncomingPort.Text     = "8221";

      // Replaces the designer's "Start / Stop" and "Connect / Send" labels with ones that match
      // the initial flags.
      RefreshUI();

      // The checkbox starts unchecked, so this takes the unsubscribe branch; removing a handler
      // that was never added does nothing.
      UpdatedConnection();
    }

    private void ElroZoTapi_PortStatusEvent(Lorritor.CoreServices.ElroZo.Tapi.PortStatusEventArg portStationStatusArg)
    {
      if (this.clientConnected)
      {
        // Sends a separate copy of the status bytes, and only once a client socket exists.
        byte[] portStatus = new byte[ portStationStatusArg.PortStationStatus.Length ];

        portStationStatusArg.PortStationStatus.CopyTo(portStatus, 0);

        SendMessageToEmulator( portStatus );

        LorritorHelper.UIThread(this.listBoxOutgoingMessages, () =>
        {
          // Inserting at index 0 keeps the newest entry at the top of the list.
          this.listBoxOutgoingMessages.Items.Insert(0, "Port Update");
        });
      }
    }


    private void buttonStartStop_Click(Object sender, System.EventArgs e)
    {
      try
      {
        if (this.serverListening)
        {
          if (m_socListener != null)
          {
            // Closing the socket ends the pending receive with an exception that OnReceive's empty
            // catch absorbs, which stops the loop.
            m_socListener.Close();
          }

          this.serverListening = false;
        }
        else
        {
          m_socListener = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

          string szListenPort = this.textBoxIncomingPort.Text;

          int   nListenPort = 0;
          // Text that does not parse, or falls outside 0–65535, falls back to 8221; for example
          // "abc" or "70000" both give 8221.
          if ( !int.TryParse(szListenPort, out nListenPort) || nListenPort < IPEndPoint.MinPort || nListenPort > IPEndPoint.MaxPort)
          {
            nListenPort = 8221;
          }

          ipLocal = new IPEndPoint(IPAddress.Any, nListenPort);

          //  Packet received callback
          receivedCallback = new AsyncCallback(OnReceive);

          //  Bind
          m_socListener.Bind(ipLocal);

          // Start listening for incoming data
          this.receiveData = new SocketData(m_socListener, new byte[2048]);
          // Arms only the first receive; every later one is armed by OnReceive.
          WaitForData(receiveData);

          // Set only after Bind and the first receive succeed; a SocketException, such as a port
          // already in use, leaves it false.
          this.serverListening = true;
        }

        RefreshUI();
      }
      catch (SocketException se)
      {
        MessageBox.Show(se.Message);
      }
    }

    private void buttonConnectSend_Click(Object sender, System.EventArgs e)
    {
      if (this.clientConnected)
      {   
        try
        {

          string szMessage = this.textBoxMessage.Text;

          SendMessageToEmulator( szMessage );
        }
        catch (SocketException se)
        {
          MessageBox.Show(se.Message);
        }
      }
      else
      {
        try
        {
          // A connected UDP socket performs no handshake; Connect only fixes the default remote
          // endpoint that Send uses.
          m_socClient = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

          string szIPAddress = this.textBoxOutgoingIPAddress.Text;
          string szPort    = this.textBoxOutgoingPort.Text;

          // ToUInt16 bounds the port: "70000" throws OverflowException and "5x" throws
          // FormatException, both caught below.
          int port  = Convert.ToUInt16(szPort,10);

          IPAddress ip = IPAddress.Parse(szIPAddress);
          IPEndPoint ipEndPoint = new IPEndPoint(ip, port);

          m_socClient.Connect(ipEndPoint);

          // Reached only if parsing and Connect succeed, so the button switches to "Send" only for
          // a usable socket.
          this.clientConnected = true;
        }
        catch (SocketException se)
        {
          MessageBox.Show(se.Message);
        }
        catch (FormatException fe)
        {
          MessageBox.Show(fe.Message);
        }
        catch (OverflowException oe)
        {
          MessageBox.Show(oe.Message);
        }
        catch (ArgumentOutOfRangeException ae)
        {
          MessageBox.Show(ae.Message);
        }
      }

      RefreshUI();
    }


    private void RefreshUI()
    {
      if (this.clientConnected)
      {
        this.buttonConnectSend.Text = "Send";
        this.textBoxOutgoingIPAddress.Enabled  = false;
        this.textBoxOutgoingPort.Enabled       = false;
      }
      else
      {
        this.buttonConnectSend.Text = "Connect";
        this.textBoxOutgoingIPAddress.Enabled  = true;
        this.textBoxOutgoingPort.Enabled       = true;
      }

      if (this.serverListening)
      {
        this.buttonStartStop.Text = "Stop";
      }
      else
      {
        this.buttonStartStop.Text = "Start";
      }

    }




    void  OnReceive(IAsyncResult ar)
    {
      try
      {
        SocketData socketData = (SocketData)ar.AsyncState;

        int nReceivedLength = 0;
        EndPoint tempRemote = (EndPoint)ipLocal;
        nReceivedLength = socketData.Socket.EndReceiveFrom(ar, ref tempRemote);

        // UTF-8 gives at most one char per byte, so this size always fits. Unused slots stay '\0':
        // for 5 ASCII bytes the array holds 6 chars, the last being '\0'.
        char[] chars = new char[nReceivedLength + 1];

        Decoder d = Encoding.UTF8.GetDecoder();

        int charLen = d.GetChars(socketData.Buffer, 0, nReceivedLength, chars, 0);

        VspMessage vspMessage = new VspMessage( VspMsgType.Passthrough, chars );

        string  szData = "";
        if (vspMessage.IsValidMessage())
        {
          // Valid messages go on to ElroZoTapi and are listed in their ToString form; other
          // datagrams are listed as raw text.
          ElroZoTapi.SendVspMessage(vspMessage);

          szData = vspMessage.ToString();
        }
        else
        {
          szData = new string(chars);
        }

        // Display it to the UI
        LorritorHelper.UIThread(this.listBoxMessages, () =>
        {
          this.listBoxMessages.Items.Insert(0, szData);
        });
        
        //  Start listening to the data asynchronously again
        WaitForData(socketData);
      }
      catch (Exception)
      {
      }

    }




    private void WaitForData(SocketData data)
    {
      // Placeholder for the ref argument; the real sender is supplied when the receive ends.
      IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
      EndPoint epSender = (EndPoint)sender;
      // Receives into the whole buffer; completion runs OnReceive with the same SocketData.
      data.Socket.BeginReceiveFrom(data.Buffer, 0, data.Buffer.Length, SocketFlags.None ,ref epSender, receivedCallback, data);
    }


    private void checkBoxRouteFromSwitch_CheckedChanged(object sender, EventArgs e)
    {
      UpdatedConnection();
    }


    private void SendMessageToEmulator( byte[] message )
    {
      // Uses the connected client socket, so callers check clientConnected first.
      m_socClient.Send(message);
    }

    private void SendMessageToEmulator( string message )
    {
      // ASCII turns any non-ASCII character into '?'.
      Byte[] byData = System.Text.Encoding.ASCII.GetBytes(message.ToString());

      for (int i = 0; i < byData.Length; i++)
      {
        // '|' marks a zero byte: "A|B" is sent as 0x41 0x00 0x42, while the list shows the
        // original text.
        if (byData[i] == '|') byData[i] = 0;
      }

      m_socClient.Send(byData); 

      LorritorHelper.UIThread(this.listBoxOutgoingMessages, () =>
      {
        this.listBoxOutgoingMessages.Items.Insert(0, message);
      });
    }


    private void UpdatedConnection()
    {
      if (this.checkBoxRouteFromSwitch.Checked)
      {
        // The events are static, so the subscription outlives this control until the box is
        // unchecked.
        ElroZoTapi.VspMessageEvent   += new Lorritor.CoreServices.ElroZo.Tapi.VspMessageEventHandler(ElroZoTapi_VspMessageEvent);
        ElroZoTapi.PortStatusEvent   += new Lorritor.CoreServices.ElroZo.Tapi.PortStatusUpdateEventHandler(ElroZoTapi_PortStatusEvent);

      }
      else
      {
        // Removal works with a new delegate because delegates compare equal by target and method.
        ElroZoTapi.VspMessageEvent   -= new Lorritor.CoreServices.ElroZo.Tapi.VspMessageEventHandler(ElroZoTapi_VspMessageEvent);
        ElroZoTapi.PortStatusEvent   -= new Lorritor.CoreServices.ElroZo.Tapi.PortStatusUpdateEventHandler(ElroZoTapi_PortStatusEvent);
      }

    }


    private void ElroZoTapi_VspMessageEvent(Lorritor.CoreServices.ElroZo.Tapi.VspMessageEventArgs vspMessageEventArg)
    {
      if (this.clientConnected)
      {
        string msg = vspMessageEventArg.VspMessage.GetMessageContent('|');

        System.Diagnostics.Trace.WriteLine(msg);

        // Settings are read again for each message, so changes take effect on the next forward.
        Lorritor.CoreServices.ElroZo.Tapi.ExtensionSettings exsettings = Lorritor.CoreServices.ElroZo.Tapi.ElroZoTapi.GetExtensionSettings();

        // Local operating mode builds the binary message with the NSP private address; otherwise
        // it uses the public address.
        if ( exsettings.LocalOperatingMode == true )
        {
          byte[] binMsg = vspMessageEventArg.VspMessage.GetBinaryMessage ( exsettings.Extension, exsettings.EncodedPassword, exsettings.NspPrivateIPAddress, exsettings.LocalIPAddress );

          SendMessageToEmulator( binMsg );          
        }
        else
        {
          byte[] binMsg = vspMessageEventArg.VspMessage.GetBinaryMessage ( exsettings.Extension, exsettings.EncodedPassword, exsettings.NspPublicIPAddress, exsettings.LocalIPAddress );

          SendMessageToEmulator( binMsg ); 
        }

        // Display it to the UI
        LorritorHelper.UIThread(this.listBoxOutgoingMessages, () =>
        {
          // Lists the '|'-separated content, not the binary bytes that were sent.
          this.listBoxOutgoingMessages.Items.Insert(0, msg);
        });
      }
    }
  }
}
