namespace Grupy
{
    /// <summary>
    /// Obecná grupa.Podrobný popis je v knize
    /// <b>Basic Algebra I</b>, <b>Nathan Jacobson</b>
    /// </summary>
    /// <typeparam name="T">Typ prvků této grupy.</typeparam>
    public abstract class Grupa<T>
    {
        /// <summary>
        /// Řád grupy.
        /// </summary>
        public Emil.GMP.BigInt order { get; internal set; }

        /// <summary>
        /// Kolik jste provedli operací?
        /// </summary>
        public Emil.GMP.BigInt operaci { get; internal set; }

        /// <summary>
        /// Jednotkový prvek této grupy
        /// </summary>
        /// <returns></returns>
        public abstract T One ();

        /// <summary>
        /// "Hvězdička" pro tuto grupu.
        /// </summary>
        public abstract T Hvezdicka(T a, T b);

        /// <summary>
        /// Umocnění na prvek grupy.
        /// </summary>
        /// <param name="a">Prvek grupy.</param>
        /// <param name="m">Exponent.</param>
        public abstract T PowerMod(T a, int m);

        /// <summary>
        /// Umocnění na prvek grupy.
        /// </summary>
        /// <param name="a">Prvek grupy.</param>
        /// <param name="m">Exponent.</param>
        public abstract T PowerMod(T a, Emil.GMP.BigInt m);

        /// <summary>
        /// Určuje, do které podgrupy tento prvek patří.
        /// </summary>
        /// <param name="a">Prvek.</param>
        /// <returns>1 pokud jste mezi prvky, jejichž násobky jsou 1,2,...
        /// 2 pokud jste mezi prvky, jejichž násobky jsou 2,4,...
        /// a tak dále.</returns>
        public abstract int Skupina(T a);
    }
}
