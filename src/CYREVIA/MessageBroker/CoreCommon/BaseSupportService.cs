/*
 * Base for a service hosted by the broker: derived classes supply Run, Stop, OnStart and
 * OnComplete. The base holds a readiness flag that starts true, a status that starts Stopped, a
 * monitor-message delegate, the core server reference and an overridable shared data object.
 * Initialize returns true unless it is overridden.
 */
#region
#endregion

namespace CYREVIA.MessageBroker.CoreCommon
{
    public abstract class BaseSupportService
    {
        protected SupportStatus gSupportStatus = SupportStatus.Stopped;
        protected BaseSupportService()
        {
            ReadyToAccept = true;
        }

        private bool mReadyToAccept;
        public bool ReadyToAccept { get { return mReadyToAccept; } set { mReadyToAccept = value; } }

        private NewMonitorMessagesHandler mMonitorDelegate;
        public NewMonitorMessagesHandler MonitorDelegate { get { return mMonitorDelegate; } set { mMonitorDelegate = value; } }

        private ICoreServer mCoreServer;
        public ICoreServer CoreServer { get { return mCoreServer; } set { mCoreServer = value; } }

        public abstract void Run();
        public abstract void Stop();
        public abstract void OnComplete(object pParameter);
        public abstract void OnStart(object pParameter);

        private object mSharedData;
        public virtual object SharedData { get { return mSharedData; } set { mSharedData = value; } }

        public virtual bool Initialize()
        {
            return true;
        }
    }
}
