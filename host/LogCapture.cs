using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Host
{
    // The stand-in's Debug writes to the error stream; the host collects those lines and prints them with each answer.
    public class LogCapture : TextWriter
    {
        readonly StringBuilder _line = new StringBuilder();
        readonly List<string> _lines = new List<string>();

        public override Encoding Encoding => Encoding.UTF8;

        public override void Write(char value)
        {
            lock (_lines)
            {
                if (value == '\n') { _lines.Add(_line.ToString().TrimEnd('\r')); _line.Clear(); }
                else _line.Append(value);
            }
        }

        public List<string> Take()
        {
            lock (_lines)
            {
                var taken = new List<string>(_lines);
                _lines.Clear();
                return taken;
            }
        }
    }
}
