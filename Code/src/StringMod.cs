/*
 * StringMod declares only an empty constructor and holds no state.
 */
namespace Code {
    class StringMod {
        public StringMod()
        {
        }
    }

    
}
