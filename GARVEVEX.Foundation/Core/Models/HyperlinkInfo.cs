/*
 * Holds text context plus the URI spans found in it, each recorded by AddSpan as a start index and
 * a length.
 */
using System.Collections.Generic;

namespace GARVEVEX.Foundation.Core.Models
{
    public class HyperlinkInfo
    {
        public bool IsHyperlink { get; set; }

        public string Context { get; set; }

        public List<UriInfo> UriList { get; set; }

        public class UriInfo
        {
            public string UriString { get; set; }

            public int BeginIndex { get; set; }

            /// <summary>
            /// The end is exclusive, so a span at 4 with length 10 ends at 14, one past its last
            /// character.
            /// </summary>
            public int EndIndex => BeginIndex + Length;

            public int Length { get; set; }

            public UriInfo(string uriString, int beginIndex, int length)
            {
                UriString = uriString;
                BeginIndex = beginIndex;
                Length = length;
            }
        }

        public HyperlinkInfo(bool isHyperlink = false)
        {
            IsHyperlink = isHyperlink;
            // The list starts empty so AddSpan can append without a null check.
            UriList = new List<UriInfo>();
        }

        public void AddSpan(string uri, int index, int length)
        {
            UriList.Add(new UriInfo(uri, index, length));
        }
    }
}
