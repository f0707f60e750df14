/*
 * Tracks character styling as sorted key entries alongside a per-index list. Each key starts a run
 * at its StartIdx that lasts until the next key's StartIdx minus one, and each covered index in
 * the list points at its owning key. Adding or deleting a key rewrites the affected index range.
 * ModifyChar first splits keys at both ends of a range so that only the range changes, then passes
 * each index's entry to the callback. BatchChar merges neighbouring keys with equal style, and
 * indices at or past the last key resolve to that key.
 */
using System;
using System.Collections.Generic;

namespace RichText.Core.Metadata {
    /// <summary>
    /// 注意：MetaMgr里面的元数据不要公开给用户，可能会导致意外修改
    /// </summary>
    public class MetaMgr : IMetaMgr {
        /// <summary>
        /// Kept sorted by StartIdx, with one entry per run start.
        /// </summary>
        private readonly List<IMeta> _keyCharMetadatas = new List<IMeta>(64);
        /// <summary>
        /// Indexed by character; each slot refers to a key entry, or is null where no key covers it
        /// yet.
        /// </summary>
        private readonly IList<IMeta> _allCharMetadatas = new List<IMeta>(4096);

        public IList<IMeta> KeyCharMetadatas => _keyCharMetadatas;

        public IMeta AddCharKey(int idx) {
            // Negative indices and indices that already start a key are rejected.
            if (idx < 0 || ContainsCharKey(idx)) throw new ArgumentOutOfRangeException($"{nameof(idx)}:{idx}");

            var m = new Meta(idx);
            AddCharKey(m);

            return m;
        }

        public void AddCharKey(IMeta meta) {
            // Sorting first lets LocateIdx find the new key's neighbours; with keys at 0 and 5,
            // adding 3 gives the range 3 to 4.
            RecordCharKey(meta);
            LocateIdx(meta.StartIdx, out var startIdx, out var endIdx);
            ApplyKeyMetadata(startIdx, endIdx, meta);

            // This writes only when the new key sorts last, refilling the preceding key's range up
            // to just before it; otherwise the range is empty.
            if (_keyCharMetadatas.Count > 1) {
                var beforeMeta = _keyCharMetadatas[_keyCharMetadatas.Count - 2];
                ApplyKeyMetadata(beforeMeta.StartIdx, meta.StartIdx - 1, beforeMeta);
            }
        }

        public void DeleteCharKey(int idx) {
            if (!TryGetCharKey(idx, out var meta)) return;

            int endIdx;
            // The deleted key's run ends at the next key's start minus one, or at the end of the
            // per-index list when it is the last key.
            var currIdx = _keyCharMetadatas.FindIndex(c => c == meta);
            if (currIdx == _keyCharMetadatas.Count - 1)
                endIdx = _allCharMetadatas.Count - 1;
            else
                endIdx = _keyCharMetadatas[currIdx + 1].StartIdx - 1;

            IMeta beforeMeta = null;
            if (currIdx > 0) beforeMeta = _keyCharMetadatas[currIdx - 1];

            // Its indices pass to the previous key, or become null when it was the first key.
            ApplyKeyMetadata(meta.StartIdx, endIdx, beforeMeta);
            _keyCharMetadatas.Remove(meta);
        }

        public bool ContainsCharKey(int idx) {
            for (int i = 0, len = _keyCharMetadatas.Count; i < len; i++) {
                var item = _keyCharMetadatas[i];
                if (item.StartIdx == idx) {
                    return true;
                }
            }
            return false;
        }

        public bool TryGetCharKey(int idx, out IMeta meta) {
            meta = null;
            for (var i = 0; i < _keyCharMetadatas.Count; i++) {
                var charMetadata = _keyCharMetadatas[i];
                if (charMetadata.StartIdx != idx) {
                    continue;
                }
                meta = charMetadata;
                return true;
            }
            return false;
        }

        public IMeta GetChar(int idx) {
            if (_keyCharMetadatas.Count > 0) {
                // Every index at or past the last key's start belongs to that key, even beyond the
                // per-index list.
                var last = _keyCharMetadatas[_keyCharMetadatas.Count - 1];
                if (idx >= last.StartIdx) return last;
            }

            // Returns null for indices before the first key or past the end of the list.
            return idx < _allCharMetadatas.Count ? _allCharMetadatas[idx] : null;
        }

        public void ModifyChar(int startIdx, int endIdx, Func<IMeta, bool> needModify, Action<IMeta> modify) {
            if (startIdx > endIdx) throw new ArgumentOutOfRangeException($"startIdx:{startIdx} endIdx:{endIdx}");
            if (needModify == null) throw new ArgumentNullException(nameof(needModify));
            if (modify == null) throw new ArgumentNullException(nameof(modify));

            // Without keys nothing is styled; the start is clamped to the first key, and a range
            // entirely before the first key is skipped.
            if (_keyCharMetadatas.Count == 0) return;
            if (_keyCharMetadatas[0].StartIdx > endIdx) return;
            if (_keyCharMetadatas[0].StartIdx > startIdx) startIdx = _keyCharMetadatas[0].StartIdx;

            // Splitting at startIdx and at endIdx plus one confines the change; with one key at 0,
            // ModifyChar(2, 4) ends with keys at 0, 2 and 5, where indices 2 to 4 share one new
            // entry.
            InsertStartKey(startIdx, needModify);
            InsertEndKey(endIdx, needModify);

            // modify runs once per index, so an entry covering several indices receives the same
            // call several times.
            for (int i = startIdx; i <= endIdx; i++)
                modify(GetChar(i));
        }

        public void BatchChar() {
            // Walking from the end lets RemoveAt drop the later key without shifting the entries
            // still to visit.
            for (int i = _keyCharMetadatas.Count - 1; i > 0; i--) {
                var pre = _keyCharMetadatas[i - 1];
                var curr = _keyCharMetadatas[i];
                if (!pre.Equals(curr)) continue;

                // For the last key, only its own start index is reassigned; later indices still
                // resolve through GetChar to the last remaining key.
                var endIdx = curr.StartIdx;
                if(i<_keyCharMetadatas.Count-1)
                    endIdx = _keyCharMetadatas[i + 1].StartIdx - 1;
                ApplyKeyMetadata(curr.StartIdx, endIdx, pre);
                _keyCharMetadatas.RemoveAt(i);
            }
        }

        public void ClearChar() {
            _keyCharMetadatas.Clear();
            _allCharMetadatas.Clear();
        }

        private void RecordCharKey(IMeta meta) {
            _keyCharMetadatas.Add(meta);
            // Re-sorting after every add keeps the order that LocateIdx and GetChar depend on.
            _keyCharMetadatas.Sort(KeyCharMetadataCompare);
        }

        private static int KeyCharMetadataCompare(IMeta a, IMeta b) {
            // Nulls sort before everything else.
            if (a == null) return -1;
            if (b == null) return 1;

            return a.StartIdx.CompareTo(b.StartIdx);
        }

        private void InsertStartKey(int startIdx, Func<IMeta, bool> needModify) {
            LocateIdx(startIdx, out var locateStartIdx, out var locateEndIdx);

            // There is nothing to split when startIdx already begins a run or the located range is
            // a single index.
            if (locateStartIdx == locateEndIdx || startIdx == locateStartIdx) return;

            var meta = GetChar(locateStartIdx);

            // The split happens only when the callback says the enclosing entry will change.
            if (!needModify(meta)) return;

            // ReSharper disable once PossibleNullReferenceException
            var newMeta = meta.Clone() as Meta;

            newMeta.StartIdx = startIdx;
            AddCharKey(newMeta);
        }

        private void InsertEndKey(int endIdx, Func<IMeta, bool> needModify) {
            LocateIdx(endIdx, out var locateStartIdx, out var locateEndIdx);

            // A key already at endIdx plus one bounds the range.
            if (ContainsCharKey(endIdx + 1)) return;

            var meta = GetChar(locateStartIdx);

            if (!needModify(meta)) return;

            // The existing entry moves forward to endIdx plus one and keeps the tail, while a
            // clone with its old start takes over the part being modified.
            var oriStartIdx = meta.StartIdx;
            meta.StartIdx = endIdx + 1;

            // ReSharper disable once PossibleNullReferenceException
            var newMeta = meta.Clone() as Meta;

            newMeta.StartIdx = oriStartIdx;
            AddCharKey(newMeta);
        }

        /// <summary>
        /// Finds the run containing idx: with keys at 0 and 5, idx 3 gives 0 to 4, and idx 7 gives
        /// 5 to 7 because the last run has no recorded end; before the first key, or with no keys,
        /// both outputs stay idx.
        /// </summary>
        private void LocateIdx(int idx, out int startIdx, out int endIdx) {
            startIdx = idx;
            endIdx = idx;
            if (_keyCharMetadatas.Count == 0) return;

            for (int i = 1; i < _keyCharMetadatas.Count; i++) {
                var backMetadata = _keyCharMetadatas[i - 1];
                var currMetadata = _keyCharMetadatas[i];
                if (backMetadata.StartIdx <= idx && currMetadata.StartIdx - 1 >= idx) {
                    startIdx = backMetadata.StartIdx;
                    endIdx = currMetadata.StartIdx - 1;
                    break;
                }
            }

            var lastMetadata = _keyCharMetadatas[_keyCharMetadatas.Count - 1];
            if (lastMetadata.StartIdx <= idx) {
                startIdx = lastMetadata.StartIdx;
            }
        }

        private void ApplyKeyMetadata(int startIdx, int endIdx, IMeta meta) {
            for (int j = startIdx; j <= endIdx; j++)
                ApplyKeyMetadata(j, meta);
        }

        private void ApplyKeyMetadata(int idx, IMeta meta) {
            AutoExpandAllMetadataList(idx);
            _allCharMetadatas[idx] = meta;
        }

        private void AutoExpandAllMetadataList(int idx) {
            // Pads with nulls so that the slot at idx exists; at Count 3, idx 5 adds three slots.
            if (idx < _allCharMetadatas.Count) return;
            var toCount = idx - _allCharMetadatas.Count + 1;
            for (int i = 0; i < toCount; i++) {
                _allCharMetadatas.Add(null);
            }
        }

    }
}
