/*
 * Represents one row of the Difficult_Difficult table, decoded by LocalBean's readers. readImpl
 * must read the fields in file order: an int Id, an int Score, a float Speed and an int
 * DirChangeRate, each big-endian. PlayDataModule selects the last row whose Score does not exceed
 * the current score.
 */
using LocalModels;
using UnityEngine;

namespace LocalModels.Bean
{
    public class Difficult_Difficult : LocalBean
    {
        public static readonly string data_file = "Difficult_Difficult";
        public int Id
        {
            get;
            private set;
        }
        public int Score
        {
            get;
            private set;
        }
        public float Speed
        {
            get;
            private set;
        }
        public int DirChangeRate
        {
            get;
            private set;
        }

        protected override bool readImpl()
        {
            Id = readInt();
            Score = readInt();
            Speed = readFloat();
            DirChangeRate = readInt();
    	return true;
        }

        public override LocalBean createBean()
        {
            return new Difficult_Difficult();
        }   

        public override string GetFilename()
        {
            return data_file;
        }
    }
}
