/*
 * Holds a quest's state, of which only the quest ID and showing flag are written to and read back
 * from a binary stream.
 */
using System;
using System.IO;

namespace Garvora.Construct {
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public class QuestStat {
        public byte Index;
        public byte NewIndex;
        public string QuestID;
        public bool IsShowing;
        public bool IsDestroying;
        public int ChainQuestFinishIndex;

        public QuestStat() {

        }

        public void WriteData(BinaryWriter writer) {
            writer.Write(QuestID);
            writer.Write(IsShowing);
        }

        /// <summary>
        /// Reads fields in the same order WriteData writes them; the other fields keep their
        /// current values.
        /// </summary>
        public void ReadData(BinaryReader reader) {
            QuestID = reader.ReadString();
            IsShowing = reader.ReadBoolean();
        }
    }
}
