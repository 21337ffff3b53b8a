/*
 * Holds a region's code, name, signature version and per-storage, per-operation retrieval prices,
 * and gives it value equality: Equals(object), Equals(Region), == and != all reach EqualsHelper,
 * and GetHashCode mixes the same four fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace cylelin.lib
{
    public class Region
    {
        public string Code;
        /// <summary>
        /// A new region signs with V2 unless this field is set.
        /// </summary>
        public Sig Signature = Sig.V2;
        public string Name;
        public Dictionary<AWSBilling.AWSs3.Storage, Dictionary<AWSBilling.Operation, float>> RetrievalPrices = new Dictionary
            <AWSBilling.AWSs3.Storage, Dictionary<AWSBilling.Operation, float>>();

        public override bool Equals(object _obj2)
        {
            if (_obj2 == null)
            {
                return false;
            }

            if (ReferenceEquals(this, _obj2))
            {
                return true;
            }

            // The types must match exactly, so a Region and an instance of a subclass never
            // compare equal here.
            if (_obj2.GetType() != GetType())
            {
                return false;
            }

            return Equals(_obj2 as Region);
        }

        public bool Equals(Region _set2)
        {
            if (_set2 is null)
            {
                return false;
            }

            if (ReferenceEquals(this, _set2))
            {
                return true;
            }

            return EqualsHelper(_set2);
        }

        private bool EqualsHelper(Region _set2)
        {
            // SequenceEqual compares the price entries pair by pair in enumeration order, so the
            // order of entries matters as well as their contents.
            return (Signature == _set2.Signature)
                   && string.Equals(Name, _set2.Name)
                   && string.Equals(Code, _set2.Code)
                   && RetrievalPrices.SequenceEqual(_set2.RetrievalPrices);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-XOR chain wrap on overflow instead of throwing; a
            // null field contributes 0.
            unchecked
            {
                return (((-2128831035 * 16777619 ^ Signature.GetHashCode()) * 16777619 ^ (Name == null ? 0 : Name.GetHashCode()))
                    * 16777619 ^ (Code == null ? 0 : Code.GetHashCode())) * 16777619 ^ (RetrievalPrices == null ? 0 : RetrievalPrices.GetHashCode());
            }
        }

        public static bool operator ==(Region _set1, Region _set2)
        {
            // A null left operand equals only a null right operand; otherwise Equals returns false
            // for a null right side.
            if (!(_set1 is null))
            {
                return _set1.Equals(_set2);
            }

            return _set2 is null;
        }

        public static bool operator !=(Region _set1, Region _set2)
        {
            return !(_set1 == _set2);
        }
    }

}
