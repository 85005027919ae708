using NorveLio.Data;

namespace NorveLio.Utils
{
    public class Functions
    {
        /// <summary>
        /// Forgets the stored sign-in: deletes the chkrec, loginobj and codigousr rows that
        /// MainActivity.ParseAndDisplay writes, so the next start goes to the welcome screen. A
        /// missing row comes back with Id 0, whose delete removes nothing.
        /// </summary>
        public static void LimpiaKeys()
        {
            string[] llaves = { "chkrec", "loginobj", "codigousr" };
            foreach (string llave in llaves)
            {
                ConfigVars _cVars = new ConfigVars();
                _cVars = _cVars.BuscaLlave(llave);
                _cVars.Delete(_cVars);
            }
        }
    }
}
