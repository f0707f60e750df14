/*
 * Returns one lazily created layout controller per mode and reuses it later, so callers of the
 * same mode share its Lines and layout state; other modes throw.
 */
namespace RichText.Core.Generator
{
    using System;
    using global::RichText.Common;
    using global::RichText.Core.Generator.Typopraphic;
    using UnityEngine;
    using UnityEngine.Events;

    public class TpcMgr : ITpcMgr
    {
        private ChinaTpc _chinaTpc;
        private ChinaTaiwanTpc _chinaTaiwanTpc;

        public ITpc GetTpc(TpcMode tpcMode)
        {
            switch (tpcMode)
            {
                case TpcMode.China:
                    return _chinaTpc ?? (_chinaTpc = new ChinaTpc());
                case TpcMode.China_Taiwan:
                    return _chinaTaiwanTpc ?? (_chinaTaiwanTpc = new ChinaTaiwanTpc());
                default:
                    throw new ArgumentOutOfRangeException("tpcMode", tpcMode, null);
            }
        }
    }
}
