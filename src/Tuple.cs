namespace FENVERIA
{
  /// <summary>
  /// An immutable pair.
  /// </summary>
  public class Tuple<T1, T2>
  {
    private readonly T1 value1;
    private readonly T2 value2;

    public Tuple( T1 value1, T2 value2 )
    {
      this.value1 = value1;
      this.value2 = value2;
    }

    public T1 Value1 { get { return value1; } }
    public T2 Value2 { get { return value2; } }
  }

  /// <summary>
  /// An immutable triple.
  /// </summary>
  public class Tuple<T1, T2, T3> : Tuple<T1, T2>
  {
    private readonly T3 value3;

    /// <summary>
    /// The first two values live in the base pair, so a triple can stand wherever a pair is
    /// expected.
    /// </summary>
    public Tuple( T1 value1, T2 value2, T3 value3 ) : base( value1, value2 )
    {
      this.value3 = value3;
    }

    public T3 Value3 { get { return value3; } }
  }
}
