/*
 * Pools style entries so equal styles share one instance. Get does a linear search with
 * IMeta.Equals and returns a match; otherwise it stores and returns a clone of the template, never
 * the template itself. Clear empties the pool.
 */
using System;
using System.Collections.Generic;

namespace RichText.Core.Metadata {

    public class MetaManager : IMetaManager {
        private readonly List<IMeta> _metas = new List<IMeta>(32);

        public IMeta Get(IMeta template) {
            if (template == null) throw new ArgumentNullException(nameof(template));

            //避免创建的元数据太多
            for (int i = 0, len = _metas.Count; i < len; i++) {
                var iMeta = _metas[i];
                if (iMeta.Equals(template)) return iMeta;
            }

            // ReSharper disable once AssignNullToNotNullAttribute
            var newM = template.Clone() as IMeta;
            _metas.Add(newM);
            return newM;
        }

        public void Clear() {
            _metas.Clear();
        }

    }

}
