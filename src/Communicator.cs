/*
 * Links the service manager to a master service over named pipes and keeps five configurator
 * objects in step with it. Outgoing requests are built as XML by a configurator and sent
 * synchronously to the "Master" pipe. Incoming bytes on the "ServiceManager" pipe are only queued
 * by the pipe callback and handled later on a dedicated thread. That thread parses each message as
 * a RESPONSE or an EVENT and feeds it to the matching configurator's UpdateFromXML, so
 * configurators are written from that thread while callers may read them on others. The
 * constructor starts the thread at once; StopThread ends it and Dispose closes the pipe.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Linq;

using PipeLibrary;
using DataXmlHelper;
using CommonLib;
using CommonLib.Control;

namespace ServiceManagerApp
{
    class Communicator
    {
        /// <summary>
        /// This process listens on the ServiceManager pipe and sends to the Master pipe.
        /// </summary>
        private const string PIPE_SERVICEMANAGER = "ServiceManager";
        private const string PIPE_MASTER = "Master";

        public NetworkConfigurator networkConfigurator;
        public NTPConfigurator ntpConfigurator;
        public UserConfigurator userConfigurator;
        public SystemSettingConfigurator systemSettingConfigurator;
        public ClientConfigurator clientConfigurator;

        public NiwPipe myPipe;

        public delegate void DeleResPopup(RES_CODE resCode, Object obj);
        /// <summary>
        /// Invoked directly from the receive thread for license-info responses, so it has to be
        /// assigned before such a response can arrive.
        /// </summary>
        public DeleResPopup ShowResPopup;

        /// <summary>
        /// Hand-off between the pipe callback and the worker thread; every Enqueue and Dequeue is
        /// done under a lock on this queue.
        /// </summary>
        private Queue<byte[]> queReceiveObj;
        private Thread receiveObjThread;

        /// <summary>
        /// The parameters are typed as Configurator but cast at once; passing the wrong subclass in
        /// any position throws InvalidCastException here.
        /// </summary>
        public Communicator(Configurator network, Configurator ntp, Configurator user, Configurator systemSetting, Configurator client)
        {
            networkConfigurator = (NetworkConfigurator)network;
            ntpConfigurator = (NTPConfigurator)ntp;
            userConfigurator = (UserConfigurator)user;
            systemSettingConfigurator = (SystemSettingConfigurator)systemSetting;
            clientConfigurator = (ClientConfigurator)client;


            myPipe = new NiwPipe(PIPE_SERVICEMANAGER, false, 1);
            myPipe.OnReceive += new NiwPipe.ByteHandler(ReceiveHandler);

            queReceiveObj = new Queue<byte[]>();
            ThreadStart threadStart = new ThreadStart(OnReceive_ObjProc);
            // The thread is not marked as background, so it keeps the process alive until
            // StopThread aborts it; its loop has no other exit.
            receiveObjThread = new Thread(threadStart);
            receiveObjThread.Start();
        }

        public void Dispose()
        {
            myPipe.Dispose();
        }

        public void StopThread()
        {
            receiveObjThread.Abort();
        }

        public void Send(XMLHelper xml)
        {
            // Sends from every caller and of every request type are serialized on this one lock
            // object.
            lock (networkConfigurator)
            {
                byte[] buffer = xml.XmlToArray();
                // Waits up to 1000 ms for the Master pipe. The result code goes only to the debug
                // log and is not returned to the caller.
                PipeLibrary.PipeErrCode ret = NiwPipe.Send(PIPE_MASTER, buffer, 1000);

                NVRUtil.OutputDebugString(string.Format("[ServiceManagerApp.Communicator] Send to MasterService  return[{0}] data[{1}]", ret, xml.ToString()));
            }
        }

        /// <summary>
        /// Update methods send the stored configurator's RequestUpdateToXML and Get methods send
        /// its RequestGetToXML. Any reply arrives later through the receive thread, not as a return
        /// value.
        /// </summary>
        public void UpdateNetwork()
        {
            Send(networkConfigurator.RequestUpdateToXML());
        }
        /// <summary>
        /// This overload and the other overloads that take an argument send the passed
        /// configurator's request without storing it. The stored field changes only when a reply is
        /// applied to it.
        /// </summary>
        public void UpdateNetwork(NetworkConfigurator network)
        {
            Send(network.RequestUpdateToXML());
            return;
        }
        public void GetNetwork()
        {
            Send(networkConfigurator.RequestGetToXML());
        }

        public void UpdateNTP()
        {
            Send(ntpConfigurator.RequestUpdateToXML());
        }
        public void UpdateNTP(NTPConfigurator ntp)
        {
            Send(ntp.RequestUpdateToXML());
        }
        public void GetNTP()
        {
            Send(ntpConfigurator.RequestGetToXML());
        }

        public void UpdateUser()
        {
            Send(userConfigurator.RequestUpdateToXML());
            return;
        }
        public void UpdateUser(UserConfigurator user)
        {
            Send(user.RequestUpdateToXML());
            return;
        }
        public void GetUser()
        {
            Send(userConfigurator.RequestGetToXML());
        }

        public void UpdateSystemSetting()
        {
            Send(systemSettingConfigurator.RequestUpdateToXML());
            return;
        }
        public void UpdateSystemSetting(SystemSettingConfigurator system)
        {
            Send(system.RequestUpdateToXML());
            return;
        }
        public void GetSystemSetting()
        {
            Send(systemSettingConfigurator.RequestGetToXML());
        }

        public void UpdateClient()
        {
            Send(clientConfigurator.RequestUpdateToXML());
            return;
        }
        public void UpdateClient(ClientConfigurator client)
        {
            Send(client.RequestUpdateToXML());
            return;
        }
        public void GetClient()
        {
            Send(clientConfigurator.RequestGetToXML());
        }


        /// <summary>
        /// Runs on the pipe's callback and only queues the bytes; parsing and dispatch happen later
        /// on the worker thread.
        /// </summary>
        public void ReceiveHandler(byte[] bytes)
        {
            lock (queReceiveObj)
            {
                queReceiveObj.Enqueue(bytes);
            }
        }

        private void OnReceive_ObjProc()
        {
            while (true)
            {
                // An empty queue is polled every 100 ms, so a message can wait about that long
                // before it is handled.
                if (queReceiveObj.Count <= 0)
                {
                    Thread.Sleep(100);
                    continue;
                }

                byte[] bytes;
                lock (queReceiveObj)
                {
                    bytes = queReceiveObj.Dequeue();
                }

                // The whole buffer from offset 0 is parsed as one XML document. A message with no
                // root, or with a root other than RESPONSE or EVENT, is skipped.
                XMLHelper xmlHelper = new XMLHelper(bytes, 0);
                XElement xmlRoot = xmlHelper.GetRootElement();

                if (xmlRoot != null)
                {
                    switch (xmlRoot.Name.LocalName)
                    {
                        case "RESPONSE":
                            #region Type==RESPONSE
                            {
                                // subCmd keeps the value 0 when the subcommand attribute is null
                                // or empty.
                                REQ_TYPE cmd = (REQ_TYPE)0;
                                SUB_REQ_TYPE subCmd = (SUB_REQ_TYPE)0;
                                RES_CODE resCode = (RES_CODE)0;

                                try
                                {
                                    // A non-numeric attribute value makes Convert.ToInt32 throw;
                                    // the catch logs it and skips to the next queued message.
                                    cmd = (REQ_TYPE)Convert.ToInt32(XMLHelper.GetAttribute(xmlRoot, "command"));

                                    string strSub = XMLHelper.GetAttribute(xmlRoot, "subcommand");
                                    if (strSub != null && strSub != "")
                                    {
                                        subCmd = (SUB_REQ_TYPE)Convert.ToInt32(strSub);
                                    }

                                    resCode = (RES_CODE)Convert.ToInt32(XMLHelper.GetAttribute(xmlRoot, "res_code"));

                                    NVRUtil.OutputDebugString(string.Format("ServiceManager::Communicator::ReceiverHandler Type[RESPONSE] command[{0}] subcommand[{1}] resCode[{2}]", cmd, subCmd, resCode));
                                }
                                catch (Exception ex)
                                {
                                    NVRUtil.OutputDebugString(NVRUtil.DBG_LEVEL_ERROR, this, string.Format("[ServiceManager::ReceiveHandler] exception : {0}", ex.ToString()));
                                    continue;
                                }

                                // Failed responses never reach the configurators. Only
                                // REQ_RES_LICENSE_INFO goes to the popup delegate; the other
                                // listed codes, like unlisted ones, end here with no action.
                                if (resCode != RES_CODE.REQ_RES_SUCCESS)
                                {
                                    switch (resCode)
                                    {
                                        case RES_CODE.REQ_RES_ERR_DB_WRITE_FAIL:
                                            break;
                                        case RES_CODE.REQ_RES_ERR_DB_READ_FAIL:
                                            break;
                                        case RES_CODE.REQ_RES_ERR_PARAMETER_NOT_VALID:
                                            break;

                                        case RES_CODE.REQ_RES_LICENSE_INFO:
                                            // The delegate runs on this worker thread, so a
                                            // handler that touches forms has to marshal to the UI
                                            // thread itself.
                                            ShowResPopup(resCode, null);
                                            break;
                                    }
                                    continue;
                                }

                                switch (cmd)
                                {
                                    // Set and get replies are handled alike: each is passed to
                                    // UpdateFromXML of the configurator chosen by the sub-command.
                                    // An unmatched sub-command changes nothing.
                                    case REQ_TYPE.REQUEST_SET:
                                    case REQ_TYPE.REQUEST_GET:
                                        {
                                            if (subCmd == SUB_REQ_TYPE.NETWORK)
                                            {
                                                networkConfigurator.UpdateFromXML(xmlHelper);
                                            }
                                            else if (subCmd == SUB_REQ_TYPE.NTP)
                                            {
                                                ntpConfigurator.UpdateFromXML(xmlHelper);
                                            }
                                            else if (subCmd == SUB_REQ_TYPE.ACCESS)
                                            {
                                                userConfigurator.UpdateFromXML(xmlHelper);
                                            }
                                            else if (subCmd == SUB_REQ_TYPE.SYSTEM)
                                            {
                                                systemSettingConfigurator.UpdateFromXML(xmlHelper);
                                            }
                                            else if (subCmd == SUB_REQ_TYPE.CLIENT)
                                            {
                                                clientConfigurator.UpdateFromXML(xmlHelper);
                                            }
                                            break;
                                        }
                                }
                                // This exits the message-type switch, and the while loop then
                                // takes the next message.
                                break;
                            }
                            #endregion
                        case "EVENT":
                            #region Type==EVENT
                            {
                                EVENT_TYPE eventType = (EVENT_TYPE)0;
                                SUB_EVENT_TYPE subEvent = (SUB_EVENT_TYPE)0;

                                try
                                {
                                    eventType = (EVENT_TYPE)Convert.ToInt32(XMLHelper.GetAttribute(xmlRoot, "command"));

                                    string strSub = XMLHelper.GetAttribute(xmlRoot, "subcommand");
                                    if (strSub != null && strSub != "")
                                    {
                                        subEvent = (SUB_EVENT_TYPE)Convert.ToInt32(strSub);
                                    }
                                    NVRUtil.OutputDebugString(string.Format("ServiceManager::Communicator::ReceiverHandler Type[EVENT] command[{0}] subcommand[{1}]", eventType, subEvent));
                                }
                                catch (Exception ex)
                                {
                                    NVRUtil.OutputDebugString(NVRUtil.DBG_LEVEL_ERROR, this, string.Format("[ServiceManager::ReceiveHandler] exception : {0}", ex.ToString()));
                                    continue;
                                }

                                // Only UPDATE events act. A CONFIG update passes the same document
                                // to the network, NTP and system configurators, while a language
                                // change calls UpdateLanguage without reading the message.
                                if (eventType == EVENT_TYPE.UPDATE)
                                {
                                    if (subEvent == SUB_EVENT_TYPE.CONFIG)
                                    {
                                        networkConfigurator.UpdateFromXML(xmlHelper);
                                        ntpConfigurator.UpdateFromXML(xmlHelper);
                                        systemSettingConfigurator.UpdateFromXML(xmlHelper);
                                    }
                                    else if (subEvent == SUB_EVENT_TYPE.ACCESS)
                                    {
                                        userConfigurator.UpdateFromXML(xmlHelper);
                                    }
                                    else if (subEvent == SUB_EVENT_TYPE.CLIENT)
                                    {
                                        clientConfigurator.UpdateFromXML(xmlHelper);
                                    }
                                    else if (subEvent == SUB_EVENT_TYPE.CEGUI_LANGUAGE)
                                    {
                                        systemSettingConfigurator.UpdateLanguage();
                                    }
                                }
                                break;
                            }
                            #endregion
                    }
                }
            }
        }
    }
}
