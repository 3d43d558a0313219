/*
 * A UTF-8 StreamWriter whose number formatting uses the invariant culture, so written numbers do
 * not depend on the machine's locale. It can also write a Vector3 as three lines.
 */
#region Using

using System;
using UnityEngine;
using System.IO;
using System.Text;
using System.Globalization;

#endregion


public class GameStreamWriter : StreamWriter
{
    #region Fields

    private readonly IFormatProvider _formatProvider;

    #endregion

    #region Constructors

    public GameStreamWriter(Stream stream) : base(stream, Encoding.UTF8)
    {
        this._formatProvider = CultureInfo.InvariantCulture;
    }

    #endregion

    #region Properties

    /// <summary>
    /// The base Write overloads for numbers format through FormatProvider. Because of this
    /// override, 1.5f is written as "1.5", never "1,5".
    /// </summary>
    public override IFormatProvider FormatProvider
    {
        get
        {
            return this._formatProvider;
        }
    }

    #endregion
  

    #region Methods

    /// <summary>
    /// Writes x, y and z on separate lines in that order, and a reader must read them back in the
    /// same order.
    /// </summary>
    public void WriteLine(Vector3 vec)
    {
        WriteLine(vec.x);
        WriteLine(vec.y);
        WriteLine(vec.z);
    }

    #endregion
}
