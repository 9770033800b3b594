/*
 * Carries a manager's Guid and name along with an array of shop ids.
 */
using System;

namespace ZalveLix.SyncApi.Management
{
    public class AddActiveManagerRequest
    {
        public long[] ShopsIds { get; set; }
        public Guid ManagerId { get; set; }
        public string ManagerName { get; set; }
    }
}
