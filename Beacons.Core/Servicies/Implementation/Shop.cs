/*
 * Holds one shop's state for a monitoring session: its lines, checkpoints and visitor positions,
 * refreshed from server arrays by the internal Update methods. Each update matches incoming items
 * to existing objects by id, reuses or creates them, and swaps in a new list in the data's order,
 * so items missing from the data drop out. Positions take their line's time-zone offset, so lines
 * should be updated first for a new position to find its line. UpdateLines re-applies the offsets
 * to existing positions. PositionChanged fires for new or changed positions after the list is
 * swapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Beacons.Core.Models;
using Models;

namespace Beacons.Core.Servicies.Implementation
{
    public class Shop : BaseNotifyPropertyChanged, IShop
    {
        private ILine _currentLine;
        private string _lastAddedCode;

        public List<IPosition> Positions { get; private set; } = new List<IPosition>();

        public TerminalDTO[] Terminals { get; internal set; }

        public List<ILine> Lines { get; private set; } = new List<ILine>();

        public List<ICheckpoint> Checkpoints { get; private set; } = new List<ICheckpoint>();

        public ShopDTO ShopData { get; internal set; }

        /// <summary>
        /// Throws if ShopData is null.
        /// </summary>
        public string MonitoringId => ShopData.MonitoringId;

        public ILine CurrentLine
        {
            get
            {
                return _currentLine;
            }
            internal set
            {
                // Assigning the value already held fires nothing.
                if (_currentLine == value)
                {
                    return;
                }
                _currentLine = value;
                FirePropertyChanged(nameof(CurrentLine));
            }
        }

        public string LastAddedCode
        {
            get
            {
                return _lastAddedCode;
            }
            internal set
            {
                if (_lastAddedCode == value)
                {
                    return;
                }
                _lastAddedCode = value;
                FirePropertyChanged(nameof(LastAddedCode));
            }
        }

        public event Action<IPosition> PositionChanged;

        public Shop(ShopDTO data)
        {
            this.ShopData = data;
        }

        // Lines, checkpoints and positions keep their objects between updates: pages hold them and listen to them
        internal void UpdateLines(LineDTO[] data)
        {
            var lines = new List<ILine>();
            // Ids compare as strings; lines absent from data are dropped.
            foreach (var lineData in data)
            {
                var line = Lines.FirstOrDefault(x => x.LineData.Id == lineData.Id);
                if (line == null)
                    line = new Line(lineData);
                else
                    line.LineData = lineData;
                lines.Add(line);
            }
            // Assigned only after the loop, so the lookups above search the old list.
            Lines = lines;

            // New line data may carry a new offset, so positions are refreshed here too.
            foreach (var position in Positions)
                position.TimeZoneOffset = GetTimeZoneOffset(position.PositionData.LineId);
        }

        /// <summary>
        /// Replaces the shop-wide Checkpoints with this line's set, so only the last updated line's
        /// checkpoints are held there.
        /// </summary>
        internal void UpdateCheckpoints(string lineId, CheckpointDTO[] data)
        {
            var checkpoints = new List<ICheckpoint>();
            foreach (var checkpointData in data)
            {
                // New checkpoints also go through Update, so they receive their data twice.
                var checkpoint = Checkpoints.FirstOrDefault(x => x.CheckpointData.Id == checkpointData.Id) ?? new Checkpoint(checkpointData);
                checkpoint.Update(checkpointData);
                checkpoints.Add(checkpoint);
            }
            Checkpoints = checkpoints;

            // Only a concrete Line can take the list, because its setter is internal; an unknown
            // lineId updates only the shop's list.
            var line = Lines.OfType<Line>().FirstOrDefault(x => x.LineData.Id == lineId);
            if (line != null)
                line.Checkpoints = checkpoints;
        }

        internal void UpdatePositions(MonitoringPositionDTO[] data)
        {
            var positions = new List<IPosition>();
            var changed = new List<IPosition>();
            foreach (var positionData in data)
            {
                // OfType is needed because Update is declared on the class, not on IPosition.
                var position = Positions.OfType<Position>().FirstOrDefault(x => x.PositionData.PositionId == positionData.PositionId);
                if (position == null)
                {
                    position = new Position(positionData, MonitoringId);
                    changed.Add(position);
                }
                else if (position.Update(positionData))
                {
                    changed.Add(position);
                }
                // Set on every update, since a position's line, and with it the offset, can
                // change.
                position.TimeZoneOffset = GetTimeZoneOffset(positionData.LineId);
                positions.Add(position);
            }

            // Positions missing from the data are disposed, which stops their chat polling, before
            // the list is swapped.
            foreach (var position in Positions.Except(positions))
                position.Dispose();
            Positions = positions;

            // Events fire after Positions holds the new list, so handlers see the updated shop.
            foreach (var position in changed)
                PositionChanged?.Invoke(position);
        }

        private double GetTimeZoneOffset(long lineId)
        {
            // Line ids are strings and position line ids are longs, so the long is converted; an
            // unknown line gives an offset of 0.
            return Lines.FirstOrDefault(x => x.LineData.Id == lineId.ToString())?.LineData.TimeZoneOffset ?? 0;
        }

        public void Dispose()
        {
            foreach (var position in Positions)
                position.Dispose();
        }
    }
}
