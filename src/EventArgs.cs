/*
 * Event-argument types that each carry one value from StandaloneWebView's Handle methods to the
 * subscribers of the matching IWebView events. The value is set once in the constructor and is
 * read-only afterwards. EventArgs<T> serves the title, message and video-rect events, which need
 * no named field.
 */
using System;

namespace Vuplex.WebView {

    public class EventArgs<T> : EventArgs {

        public EventArgs(T value) { Value = value; }

        public readonly T Value;
    }

    public class ConsoleMessageEventArgs : EventArgs {

        public ConsoleMessageEventArgs(string message) { Message = message; }

        public readonly string Message;
    }

    public class FocusedInputFieldChangedEventArgs : EventArgs {

        public FocusedInputFieldChangedEventArgs(string type) { Type = type; }

        public readonly string Type;
    }

    /// <summary>
    /// Progress runs from 0 to 1, and 1 means that the page load has finished.
    /// </summary>
    public class ProgressChangedEventArgs : EventArgs {

        public ProgressChangedEventArgs(float progress) { Progress = progress; }

        /// <summary>
        /// StandaloneWebView treats any value of 1 or more as a finished load, and it raises this
        /// event before running the page-load scripts.
        /// </summary>
        public readonly float Progress;
    }

    public class TerminatedEventArgs : EventArgs {

        public TerminatedEventArgs(string reason) { Reason = reason; }

        public readonly string Reason;
    }

    public class UrlChangedEventArgs : EventArgs {

        public UrlChangedEventArgs(string url) { Url = url; }

        public readonly string Url;
    }
}
