/*
 * Holds one static attacked flag whose setter stores the value, then calls gamemanager.Attack().
 */
using UnityEngine;

namespace Data

{
    public class DataM
    {
        private static bool isAttacked;

        public static bool IsAttacked
        {
            get { return isAttacked; }
            set
            {
                isAttacked = value;
                // Runs on every assignment, including false or an unchanged value, after the flag
                // is stored.
                gamemanager.Attack();
            }
        }
    }
}
