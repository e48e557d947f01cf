/*
 * Records a message with its local creation time, an optional Unity object and tag strings, then
 * builds a display line from them on the first read of Content and caches it.
 */
using System;
using System.Text;
using UnityEngine;

namespace Galnenix.Logging
{
    public class LogEvent
    {
        public DateTime Time { get; set; }

        public string Text { get; set; }

        public UnityEngine.Object Context { get; set; }

        public string[] Categories { get; set; }

        public string Content
        {
            get
            {
                return GetContent();
            }
        }
        
        /// <summary>
        /// Empty until the first Content read builds the line.
        /// </summary>
        private string content = string.Empty;

        public LogEvent(string text, UnityEngine.Object context = null, params string[] categories)
        {
            Time = DateTime.Now;
            Text = text;
            Context = context;
            Categories = categories;
        }

        private string GetContent()
        {
            // Built once, so later changes to Text or Categories don't alter the cached line.
            if (content.IsNullOrEmpty())
            {
                StringBuilder builder = new StringBuilder();

                foreach (string category in Categories)
                {
                    builder.Append("[" + category + "]");
                }

                // For tags "AI", "Net" and text "hi" this yields "[AI][Net]: hi"; with no tags it
                // yields ": hi".
                builder.Append(": ");
                builder.Append(Text);

                content = builder.ToString();
            }

            return content;
        }
    }
}
