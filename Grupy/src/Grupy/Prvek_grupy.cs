using System;
namespace Grupy
{
    /// <summary>
    /// Prvek grupy. Podrobný popis je v knize
    /// <b>Basic Algebra I</b>, <b>Nathan Jacobson</b>
    /// </summary>
    /// <typeparam name="T">Typ prvků této grupy.</typeparam>
    public abstract class Prvek_grupy<T> : IComparable<T>
    {
        /// <summary>
        /// Porovnává tento prvek grupy s jiným prvkem grupy.
        /// </summary>
        /// <param name="a">Prvek grupy.</param>
        public abstract int CompareTo(T a);
    }
}
