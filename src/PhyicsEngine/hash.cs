/*
 * Holds a fixed array of 50 ints and a count; both constructors allocate that array, and the int
 * constructor passes its value to SetValue.
 */
using UnityEngine;

namespace PhyicsEngine
{
    public class hash
    { 
        public int[] values;
        public int count;
        public hash(int value)
        {
            values = new int[50];
            SetValue(value);
        }

        public hash(hash value)
        {
            values = new int[50];
            for (int i = 0; i < value.count; i++)
            {
                
            }
        }

        //设置hash值
        public void SetValue(int value)
        {
 
        }
    }
}
