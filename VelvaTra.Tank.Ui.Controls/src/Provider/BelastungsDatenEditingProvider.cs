/*
 * Keeps the load entries in one private list sorted by start hour and gives callers copies after
 * each change. Added entries receive increasing Ids. Removing an entry, or changing an entry's
 * duration or start, re-chains the entries after it so that each one starts where the one before
 * it ends. The list is then sorted again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelvaTra.Tank.Domain.BelastungData;

namespace VelvaTra.Tank.Ui.Controls.Provider
{
    public class BelastungsDatenEditingProvider
    {
        private List<StatBelastungData> _belastungsDaten = new();
        public BelastungsDatenEditingProvider() { }
        public List<StatBelastungData>? AddAndSortData(List<StatBelastungData> data)
        {
            if (data is null) return null;
            foreach (var d in data)
            {
                // Ids continue from the current maximum, so with Ids 1 and 4 present the next
                // entry gets 5; on an empty list the first Id is 1.
                d.Id = _belastungsDaten.Any() ? _belastungsDaten.Max(m => m.Id) + 1 : 1;
                _belastungsDaten.Add(d);
                _belastungsDaten.Sort(ComparisonByStartTime());
            }
            return _belastungsDaten.ToList();
        }
        public void Clear() => _belastungsDaten.Clear();
        public List<StatBelastungData> GetAllData() => _belastungsDaten.ToList();
        public int GetCountData() => _belastungsDaten.Count;
        public int GetIndexOf(StatBelastungData item) => _belastungsDaten.IndexOf(item);
        public StatBelastungData GetLastItem() => _belastungsDaten.LastOrDefault();
        public List<StatBelastungData> RemoveData_UpdateStartTimes(StatBelastungData itemToDelete)
        {
            var index = GetIndexOf(itemToDelete);
            // An entry at the first position is not removed, and the internal list itself is
            // returned rather than a copy.
            if (index == 0) return _belastungsDaten;
            _belastungsDaten.Remove(itemToDelete);
            // Each entry after the removed position starts at the previous entry's start plus its
            // duration; for example, start 2 with duration 3 gives 5.
            for (int i = index; i < _belastungsDaten.Count; i++)
            {
                _belastungsDaten[i].StartAtAsHour = _belastungsDaten[i - 1].StartAtAsHour + _belastungsDaten[i - 1].DurationAsHour;
            }
            _belastungsDaten.Sort(ComparisonByStartTime());
            return _belastungsDaten.ToList();
        }
        public List<StatBelastungData> UpdateStartTimesByDurationChanging(StatBelastungData currentItem, double diff)
        {
            currentItem.DurationAsHour += diff;
            int index = _belastungsDaten.IndexOf(currentItem);
            // When the changed entry is the last one, no later start depends on it, so only its
            // duration changes.
            if (index + 1 == _belastungsDaten.Count)
                return _belastungsDaten.ToList();
            for (int i = index + 1; i < _belastungsDaten.Count; i++)
            {
                _belastungsDaten[i].StartAtAsHour = _belastungsDaten[i - 1].StartAtAsHour + _belastungsDaten[i - 1].DurationAsHour;
            }
            _belastungsDaten.Sort(ComparisonByStartTime());
            return _belastungsDaten.ToList();
        }
        public List<StatBelastungData> UpdateStartTimesFromCurrent(StatBelastungData curentItem, double diff)
        {
            curentItem.StartAtAsHour += diff;
            int index = _belastungsDaten.IndexOf(curentItem);
            if (index == -1) { return _belastungsDaten.ToList(); }
            // Shifting this entry's start by diff also stretches the previous entry's duration by
            // diff, so the previous entry still ends where this one begins. For example, a
            // previous entry at 0 for 4 h, with this entry moved from 4 to 6, becomes 6 h long.
            if (index > 0) _belastungsDaten[index - 1].DurationAsHour += diff;
            for (int i = index + 1; i < _belastungsDaten.Count; i++)
            {
                _belastungsDaten[i].StartAtAsHour = _belastungsDaten[i - 1].StartAtAsHour + _belastungsDaten[i - 1].DurationAsHour;
            }
            _belastungsDaten.Sort(ComparisonByStartTime());
            return _belastungsDaten.ToList();
        }
        private Comparison<StatBelastungData> ComparisonByStartTime()
        {
            // Orders entries by ascending StartAtAsHour. Equal starts compare as 0, and List.Sort
            // is not stable, so such entries may change places.
            return new Comparison<StatBelastungData>((data1, data2) =>
            {
                if (data1.StartAtAsHour < data2.StartAtAsHour)
                    return -1;
                else if (data1.StartAtAsHour > data2.StartAtAsHour)
                    return 1;
                else return 0;
            });
        }
        public void UpdateFüllstandshöhen(int? füllstandsHöhe)
        {
            // Every entry gets the same fill height, and passing null clears it on all of them.
            _belastungsDaten?.ForEach(bd => bd.Füllhöhe = füllstandsHöhe);
        }
    }
}
