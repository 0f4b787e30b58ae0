/*
 * Reports UTF-8 instead of StringWriter's default UTF-16 encoding.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class StringUTF8Writer : StringWriter {
    public override Encoding Encoding {
        get { 
            return Encoding.UTF8; 
        }
    }
}
