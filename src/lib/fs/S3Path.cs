/*
 * Represents an S3 location as a bucket plus key, parsed from a separator-joined string or from
 * XML node text and rendered back through ToString. Path exposes Key through
 * UrlHelper.EnsureTrailingSlash, and equality, hashing and ToString all read Path rather than Key,
 * so they see that form.
 */
using System;
using System.Xml;

namespace cylelin.lib.fs
{
    public class S3Path
    {
        public string Bucket = string.Empty;
        public string Key = string.Empty;

        public string Path
        {
            get => UrlHelper.EnsureTrailingSlash(Key);
            // The setter stores the raw value in Key; only the getter passes it through the
            // helper.
            set => Key = value;
        }

        public S3Path()
        {
        }

        public S3Path(string bucket, string path)
        {
            Bucket = bucket;
            Path = path;
        }

        /// <summary>
        /// Assumes a one-character separator, since only its first char is trimmed and the split
        /// skips one char; a null s throws. If the separator is '/', '/bkt/a/b' gives Bucket 'bkt'
        /// and Key 'a/b', while 'bkt' alone leaves Key empty.
        /// </summary>
        public S3Path(string s)
        {
            string entry = s.TrimStart(Constant.S3_FOLDER_SEPARATOR[0]);
            int idx = entry.IndexOf(Constant.S3_FOLDER_SEPARATOR);
            if (-1 == idx)
            {
                Bucket = entry;
            }
            else
            {
                Bucket = entry.Substring(0, idx);
                Path = entry.Substring((idx + 1));
            }
        }

        public bool BucketIsEmpty => string.IsNullOrEmpty(Bucket);
        public bool PathIsEmpty => string.IsNullOrEmpty(Path);

        public override string ToString()
        {
            string ret = Bucket;
            // Without a path the result is the bare bucket with no separator.
            if (!string.IsNullOrEmpty(Path))
            {
                ret += Constant.S3_FOLDER_SEPARATOR + Path;
            }

            return ret;
        }

        public string ToStringEncloseInBrackets()
        {
            return "[" + ToString() + "]";
        }

        public static S3Path From(XmlNode _node)
        {
            // Parses the node's full inner text with the string constructor.
            return new S3Path(_node.InnerText);
        }

        public override bool Equals(object _v2)
        {
            if (_v2 == null)
            {
                return false;
            }

            if (ReferenceEquals(this, _v2))
            {
                return true;
            }

            if (_v2.GetType() != GetType())
            {
                return false;
            }

            return Equals((S3Path) _v2);
        }

        public bool Equals(S3Path _v2)
        {
            if (_v2 is null)
            {
                return false;
            }

            if (ReferenceEquals(this, _v2))
            {
                return true;
            }

            return EqualsHelper(_v2);
        }

        private bool EqualsHelper(S3Path _v2)
        {
            return string.Equals(Bucket, _v2.Bucket) && string.Equals(Path, _v2.Path);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (-2128831035 * 16777619 ^ (Bucket == null ? 0 : Bucket.GetHashCode())) * 16777619
                    ^ (Path == null ? 0 : Path.GetHashCode());
            }
        }

        public static bool operator ==(S3Path _set1, S3Path _set2)
        {
            if (!(_set1 is null))
            {
                return _set1.Equals(_set2);
            }

            return _set2 is null;
        }

        public static bool operator !=(S3Path _set1, S3Path _set2)
        {
            return !(_set1 == _set2);
        }
    }
}
