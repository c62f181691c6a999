/*
 * Serializable holder of one auto-run flag, duplicated by a shallow member-wise clone.
 */
using System;

namespace ServiceManagerApp
{
    [Serializable]
    class ServiceProperties
    {
        public bool m_bAutoRunService;

        public ServiceProperties Copy()
        {
            return (ServiceProperties)MemberwiseClone();
        }
    }
}
