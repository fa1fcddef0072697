/*
 * Wraps a BitArray in a bit set that grows on demand: Set and the indexed Clear calls lengthen the
 * array so the index fits, while Get never grows it. And, AndNot and Or first widen this set to
 * the longer length and pad the other operand's copy with false bits, because BitArray's bitwise
 * methods need equal lengths.
 */
namespace gaf.genCore.util
{
    using System;
    using System.Collections;

    public class SizedBitset
    {

        private BitArray _innerArray;

        public SizedBitset()
            : this(0)
        {

        }

        public SizedBitset(int argSize)
        {

            _innerArray = new BitArray(argSize);
        }

        public SizedBitset(BitArray argArray)
        {

            _innerArray = new BitArray(argArray);
        }

        public void Clear()
        {

            _innerArray.Length = 0;
        }

        public void Clear(int from, int to)
        {

            CheckSizeForIndex(to - 1);
            for (int a = from; a < to; a++)
            {

                _innerArray[a] = false;
            }
        }

        public void Clear(int where)
        {

            CheckSizeForIndex(where);
            _innerArray[where] = false;
        }

        public int Length()
        {

            return _innerArray.Length;
        }

        public void Set(int where, bool what)
        {

            CheckSizeForIndex(where);
            _innerArray[where] = what;
        }

        /// <summary>
        /// Grows the array to newItemIndex+1 bits when the index lies past the end, and never
        /// shrinks it. BitArray fills added bits with false, so on a 4-bit set, index 9 gives
        /// length 10 with bits 4 to 9 false.
        /// </summary>
        private void CheckSizeForIndex(int newItemIndex)
        {

            //is the last item before adding a new one?
            if (newItemIndex > _innerArray.Length - 1)
            {
                //resize
                _innerArray.Length = newItemIndex + 1;
            }
        }

        public void Set(int from, int to, bool what)
        {

            CheckSizeForIndex(to - 1);
            for (int a = from; a < to; a++)
            {

                _innerArray[a] = what;
            }
        }

        public void Set(int from, int to)
        {

            CheckSizeForIndex(to - 1);
            for (int a = from; a < to; a++)
            {

                _innerArray[a] = true;
            }
        }

        public void Set(int where)
        {

            CheckSizeForIndex(where);
            _innerArray[where] = true;
        }

        /// <summary>
        /// The BitArray constructor copies the bits, so the clone and this set change
        /// independently.
        /// </summary>
        public Object Clone()
        {

            return new SizedBitset(_innerArray);
        }

        private void CheckSize(SizedBitset a)
        {

            _innerArray.Length = Math.Max(Length(), a.Length());
        }

        /// <summary>
        /// When a is shorter, its bits go into a false-padded array of this length, so bits past
        /// a's end become false. Example: bits 1,1,0,1 And 1,0 give 1,0,0,0.
        /// </summary>
        public void And(SizedBitset a)
        {

            CheckSize(a);
            BitArray aInnerArray = new BitArray(a._innerArray);
            //if arrays have different length, resize the copy
            if (a.Length() < Length())
            {
                aInnerArray = new BitArray(Length());
                for (int x = 0; x < a.Length(); x++)
                {
                    aInnerArray[x] = a.Get(x);
                }
            }

            _innerArray = _innerArray.And(aInnerArray);
        }

        /// <summary>
        /// Clears each bit of this set that is set in arg0. The padded part of the copy is false,
        /// and Not turns it true, so bits past arg0's end are kept. Example: bits 1,1,0,1 AndNot
        /// 1,0 give 0,1,0,1.
        /// </summary>
        public void AndNot(SizedBitset arg0)
        {

            CheckSize(arg0);
            BitArray aInnerArray = new BitArray(arg0.AsBitArray());
            int aLength = arg0.Length();
            aInnerArray.Length = this.Length();
            aInnerArray = (BitArray)_innerArray.And(aInnerArray.Not()).Clone();
            aInnerArray.Length = aLength;
            for (int x = 0; x < aLength; x++)
            {
                _innerArray[x] = aInnerArray[x];
            }
        }

        /// <summary>
        /// True only when the length is zero; a set of false bits with a nonzero length is not
        /// empty.
        /// </summary>
        public bool IsEmpty()
        {

            return Length() == 0;
        }

        public void Or(SizedBitset arg0)
        {

            CheckSize(arg0);
            SizedBitset aSet = (SizedBitset)arg0.Clone();
            if (arg0.Length() < Length())
            {
                aSet._innerArray.Length = Length();
            }
            _innerArray = _innerArray.Or(aSet._innerArray);
        }

        private void Xor(SizedBitset arg0)
        {

            CheckSize(arg0);
            _innerArray = _innerArray.Xor(arg0._innerArray);
        }

        public bool Get(int where)
        {

            return _innerArray[where];
        }

        /// <summary>
        /// Returns the inner array itself, so changes made through it alter this set.
        /// </summary>
        public BitArray AsBitArray()
        {
            return _innerArray;
        }

        public int Cardinality()
        {
            int aCardinality = 0;
            for (int x = 0; x < _innerArray.Length; x++)
            {

                if (_innerArray[x])
                    aCardinality++;
            }

            return aCardinality;
        }
    }
}
