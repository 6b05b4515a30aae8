using System;
using System.Threading;
using System.Timers;
using Lorritor.CoreServices.ElroZo.ClientServer;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.VoiceMail;

namespace Lorritor.CoreServices.BrivaZo
{
    /// <summary>
    /// Receive side of the status, MPX and wave transfer sockets.
    /// </summary>
    /// <remarks>
    /// A wave download: the request (SaveWaveFile) is answered with a WaveHdr message, MSG_TYP
    /// GetWavHdr, carrying VM_MSG_ID, SESSION, BLOCKS and BLOCK_SIZE (or MSG_TYP WavXferError). Each
    /// block is then asked for with GetWavBlock (SESSION, BLOCK, counted from 1) and arrives as a
    /// WaveBlock message: the 5 header bytes, the block number in 2 bytes (high byte first), then
    /// the data. After the last block WavXferComplete is sent, or WavXferCancel after a cancel.
    /// </remarks>
    public partial class CoreTelephony : ICoreTapiServer
    {
        private const int WAVE_RETRY_COUNT = 3;

        /// <summary>
        /// Switch broadcasts: handled by the client queue and passed on to the TSP when forwarding.
        /// </summary>
        private void rcvStatusPortSocket_OnReceiveMessage(byte[] message)
        {
            if (clientSynchQ != null)
            {
                clientSynchQ.Enqueue(message);
                clientQHandle.Set();
            }
            if (coreTelephonySettings.ForwardMessageTSP && commandTSPSynchQ != null)
            {
                commandTSPSynchQ.Enqueue(message);
                commandTSPQHandle.Set();
            }
        }

        /// <summary>
        /// Multiplexer traffic (remote mode): the message inside goes where the same message comes in
        /// local mode, chosen by its MPX service.
        /// </summary>
        private void rcvStatusPortSocket_OnReceiveMessageMpx(byte[] message)
        {
            MpxServiceType serviceType;
            byte[] payload = VspMessage.GetMessageFromMpxBinaryMessage(message, out serviceType);

            switch (serviceType)
            {
                case MpxServiceType.VSP:
                    rcvStatusPortSocket_OnReceiveMessage(payload);
                    break;
                case MpxServiceType.VMC:
                    if (vmListCommandSynchQ != null)
                    {
                        vmListCommandSynchQ.Enqueue(payload);
                        vmListCommandQHandle.Set();
                    }
                    break;
                case MpxServiceType.WAV:
                    rcvXferListenPortSocket_OnReceiveMessage(payload);
                    break;
                default:
                    Log.OutputDebug("MPX Message Ignored - Service " + serviceType.ToString());
                    break;
            }
        }

        /// <summary>
        /// Wave header and wave blocks of the download SaveWaveFile started.
        /// </summary>
        private void rcvXferListenPortSocket_OnReceiveMessage(byte[] message)
        {
            if (message.Length <= 4 || string.IsNullOrEmpty(currentMsgID))
            {
                return;
            }

            VspMsgType msgType = (VspMsgType)message[4];
            if (msgType == VspMsgType.WaveHdr)
            {
                VspMessage vspMessage = new VspMessage(message);
                string msgTyp = vspMessage.GetMessageValue("MSG_TYP");
                if (msgTyp == ((int)PassthroughMessageType.WavXferError).ToString())
                {
                    EndWaveTransfer("Wave transfer error from phone system");
                }
                else if (msgTyp == ((int)PassthroughMessageType.GetWavHdr).ToString() &&
                         vspMessage.GetMessageValue("VM_MSG_ID") == currentMsgID)
                {
                    int.TryParse(vspMessage.GetMessageValue("SESSION"), out sessionID);
                    int.TryParse(vspMessage.GetMessageValue("BLOCKS"), out blocksCnt);
                    int.TryParse(vspMessage.GetMessageValue("BLOCK_SIZE"), out blockSize);
                    currentBlock = 0;
                    retryAttempts = 0;
                    Log.OutputDebug(string.Format("Wave Header - {0} blocks of {1} bytes", blocksCnt, blockSize));
                    NextWaveStep();
                }
            }
            else if (msgType == VspMsgType.WaveBlock && message.Length > 6)
            {
                int block = (message[5] << 8) + message[6];
                if (block == currentBlock + 1 && srOutput != null)
                {
                    srOutput.Write(message, 7, message.Length - 7);
                    srOutput.Flush();
                    currentBlock = block;
                    retryAttempts = 0;
                    NextWaveStep();
                }
            }
        }

        /// <summary>
        /// Reports the progress, then asks for the next block, or ends the transfer after the last
        /// block or a cancel.
        /// </summary>
        private void NextWaveStep()
        {
            VoiceMailDownloadEventArg downloadEventArg = new VoiceMailDownloadEventArg();
            downloadEventArg.CurrentBlock = currentBlock;
            downloadEventArg.TotalBlocks = blocksCnt;
            downloadEventArg.FileLocation = wavFileLocation;
            downloadEventArg.Cancelled = cancelSaveWaveFile;
            PostEventToCoreService(downloadEventArg);

            if (cancelSaveWaveFile)
            {
                SendWaveCommand(PassthroughMessageType.WavXferCancel, 0);
                blocksCnt = 0;
            }
            else if (currentBlock >= blocksCnt)
            {
                SendWaveCommand(PassthroughMessageType.WavXferComplete, 0);
                blocksCnt = 0;
                Log.OutputInfo("Wave File Saved - " + wavFileLocation);
            }
            else
            {
                SendWaveCommand(PassthroughMessageType.GetWavBlock, currentBlock + 1);
            }
        }

        /// <summary>
        /// Queues a wave transfer message for the current download; a block request restarts the
        /// timeout.
        /// </summary>
        private void SendWaveCommand(PassthroughMessageType passthroughMessageType, int block)
        {
            VspMessage vspMessage = (VspMessage)vspWaveCommandMessage.Clone();
            vspMessage.SetMessageValue("MSG_TYP", ((int)passthroughMessageType).ToString());
            vspMessage.AppendParameters(new string[] { "EXT", "[EXT]", "PW", "[PWD]", "VM_MSG_ID", currentMsgID,
                                                       "SESSION", sessionID.ToString(), "BLOCK", block.ToString() }, true);
            if (passthroughMessageType == PassthroughMessageType.GetWavBlock)
            {
                waveTimeoutTimer.Enabled = false;
                waveTimeoutTimer.Enabled = true;
            }
            vmXferQ.Enqueue(vspMessage);
            vmXferQHandle.Set();
        }

        /// <summary>
        /// Gives up the download: the clients are told why and the sockets and file are closed.
        /// </summary>
        private void EndWaveTransfer(string errorMessage)
        {
            Log.OutputError(errorMessage + " - " + currentMsgID);
            VoiceMailDownloadEventArg downloadEventArg = new VoiceMailDownloadEventArg();
            downloadEventArg.CurrentBlock = currentBlock;
            downloadEventArg.TotalBlocks = blocksCnt;
            downloadEventArg.FileLocation = wavFileLocation;
            downloadEventArg.Error = true;
            downloadEventArg.ErrorMessage = errorMessage;
            PostEventToCoreService(downloadEventArg);
            blocksCnt = 0;
            CloseXferSockets(true);
        }

        /// <summary>
        /// No answer within the timeout: the block is asked for again a few times, then the download
        /// is given up.
        /// </summary>
        private void OnWaveTimeoutTimerElapsedTime(object source, ElapsedEventArgs e)
        {
            Monitor.Enter(threadLock);
            try
            {
                waveTimeoutTimer.Enabled = false;
                if (!string.IsNullOrEmpty(currentMsgID))
                {
                    if (blocksCnt > 0 && retryAttempts < WAVE_RETRY_COUNT && !cancelSaveWaveFile)
                    {
                        retryAttempts++;
                        Log.OutputWarning("Wave Transfer Timeout - Retry Block " + (currentBlock + 1).ToString());
                        SendWaveCommand(PassthroughMessageType.GetWavBlock, currentBlock + 1);
                    }
                    else
                    {
                        EndWaveTransfer("Wave transfer timed out");
                    }
                }
            }
            catch (Exception ex)
            {
                Log.OutputError("Wave Transfer Timeout - " + ex.Message);
            }
            finally
            {
                Monitor.Exit(threadLock);
            }
        }
    }
}
