namespace Melvitia.Reports.Helpers.Tables
{
    /// <summary>
    /// Base class for <see cref="MainColumns"/> and <see cref="SubColumns"/> classes.
    /// </summary>
    /// <typeparam name="T">Type of main/sub column.</typeparam>
    abstract class Elements<T> where T : struct
    {
        /// <summary>Returns the expression for the next not active element.</summary>
        protected abstract T NonActiveElement { get; }

        // Main column or subcolumn array.
        protected T[] ElementArray;

        // Index of the active column or subcolumn.
        int activeIndex;


        /// <summary>Returns the expression for the element count.</summary>
        public int Count { get { return ElementArray.Length; } }
        /// <summary>Returns the expression for the active element.</summary>
        public T Active { get { return (IsActive) ? ElementArray[activeIndex] : NonActiveElement; } }
        /// <summary>Returns if the element is activate.</summary>
        public bool IsActive { get { return (activeIndex >= 0); } }
        /// <summary>Returns if the active element is the first element.</summary>
        public bool IsActiveFirst { get { return activeIndex == 0; } }
        /// <summary>Returns if the active element is the last element.</summary>
        public bool IsActiveLast { get { return activeIndex == ElementArray.Length - 1; } }


        // Default constructor.
        public Elements()
        {
            Deactivate();
        }

        // Constructor with initialization of the element array with the specified length.
        public Elements(int count)
            : this()
        {
            ElementArray = new T[count];
        }


        /// <summary>Activates the first column or subcolumn.</summary>
        public void ActivateFirst()
        {
            if (ElementArray.Length != 0)
                activeIndex = 0;
        }

        /// <summary>Makes the next column or subcolumn to active one.</summary>
        public void ActivateNext()
        {
            if (ElementArray.Length != 0 && activeIndex >= 0)
            {
                if (activeIndex == ElementArray.Length - 1)
                    activeIndex = int.MinValue;
                else
                    ++activeIndex;
            }
        }

        /// <summary>Deactivates the colum or subcolumn.</summary>
        public void Deactivate()
        {
            activeIndex = int.MinValue;
        }
    }
}
