/*
 * Wraps a constraint polyhedron held by the native polyhedra.dll library behind an IntPtr handle,
 * offering constraint building, intersection, hiding, time elapsing, renaming and satisfiability
 * tests. Each instance owns one handle: the constructor starts from the true constraint, and Clone
 * and FalsePolyhedron swap a fresh object's handle for a native copy or the false constraint.
 * Dispose or the finalizer frees the handle once. The Add, Intersection, Hide, TimeElapsing and
 * Rename methods return nothing and act on this object's own handle. Native answers arrive as 0 or
 * 1 and are mapped to booleans.
 */
using System;

namespace PAT.PAR.LTS
{
    public class Polyhedron
    {
        /// <summary>
        /// Set after the first release so that a later Dispose or the finalizer does not free the
        /// handle twice.
        /// </summary>
        bool disposed = false;

        // Forward declarations
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern void SeedRand(int seed);
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern IntPtr TrueConstraint();
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern IntPtr FalseConstraint();
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern void Free(IntPtr obj);
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern IntPtr Clone(IntPtr obj);
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern string GetId(IntPtr obj);
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern int IsSatisfiable(IntPtr obj);
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern int IsTrue(IntPtr obj);
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern int IsFalse(IntPtr obj);
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern int GetHighestDimension(IntPtr obj);
        /// <summary>
        /// Arrays reach the native side with a separate length argument, here and for Hide,
        /// TimeElapsing and Rename.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern int Incompatible(IntPtr obj, int random_selection, int[] pi0, int len, IntPtr negated_inequality);
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern void Add_L_Const(IntPtr obj, int variable, int constant);
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern void Add_Leq_Const(IntPtr obj, int variable, int constant);
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern void Add_Eq_Const(IntPtr obj, int variable, int constant);
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern void Add_Geq_Const(IntPtr obj, int variable, int constant);
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern void Add_G_Const(IntPtr obj, int variable, int constant);
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern void Add_L_Var(IntPtr obj, int variable1, int variable2);
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern void Add_Leq_Var(IntPtr obj, int variable1, int variable2);
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern void Add_Eq_Var(IntPtr obj, int variable1, int variable2);
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern void Add_Geq_Var(IntPtr obj, int variable1, int variable2);
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern void Add_G_Var(IntPtr obj, int variable1, int variable2);
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern void Intersection(IntPtr obj, IntPtr c2);
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern void Hide(IntPtr obj, int[] var_set, int len);
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern void TimeElapsing(IntPtr obj, int[] var_set, int len);
        [System.Runtime.InteropServices.DllImport("polyhedra.dll")]
        static extern void Rename(IntPtr obj, int offset, int[] var_set, int len);

        private int int_of_bool(bool b)
        {
            if (b) return 1;
            else return 0;
        }

        /// <summary>
        /// Any native answer other than 0 or 1 is raised as an exception rather than guessed.
        /// </summary>
        private bool bool_of_int(int i)
        {

            if (i == 1) return true;
            else if (i == 0) return false;
            else throw new Exception("Illegal integer found; only 0 and 1 are expected.");
        }

        /* Pointer to the managed object */
        IntPtr poly = IntPtr.Zero;

        public Polyhedron()
        {
            // Every instance begins with its own native true constraint, so even an object whose
            // handle Clone or FalsePolyhedron replaces starts out owning one.
            poly = TrueConstraint();
        }

        /* Create the false polyhedron, e.g., when the time guard of an event is inconsistent */
        public Polyhedron FalsePolyhedron() {
            // Does not use this instance. The new object's true constraint is freed first, so
            // replacing it with the false constraint leaks nothing.
            Polyhedron p = new Polyhedron();
            Free(p.poly);
            p.poly = FalseConstraint();

            return p;
        }

        /* Release memory */
        ~Polyhedron()
        {
            // The finalizer passes false, yet Dispose(bool) frees the native memory in both cases,
            // since there are no managed members to release.
            Dispose(false);
        }


        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer is suppressed, so the handle is released
            // only once.
            GC.SuppressFinalize(this);
        }


        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                Free(poly);
                poly = IntPtr.Zero;
            }
            disposed = true;
        }


        public Polyhedron Clone()
        {
            Polyhedron p = new Polyhedron();
            Free(p.poly);
            // Overload resolution sends Clone(poly) to the native import, not back to this method,
            // and the result gets its own handle from the native copy.
            p.poly = Clone(poly);
            return p;
        }


        public string GetId()
        {
            // As with the other wrappers, passing the IntPtr picks the static import of the same
            // name.
            return GetId(poly);
        }

        /* Wrapper methods - The naming conventions are based on the data type, first parameter
         * which is in C++ a pointer to object itself and the names given to the D BDD code
         * on NuSMV.
         */
        public bool IsSatisfiable()
        {
            return bool_of_int(IsSatisfiable(poly));
        }

        public bool IsTrue()
        {
            return bool_of_int(IsTrue(poly));
        }

        public bool IsFalse()
        {
            return bool_of_int(IsFalse(poly));
        }

        public int GreatestVariable()
        {
            return GetHighestDimension(poly);
        }

        public bool Incompatible(bool random_selection, int[] pi0, Polyhedron negated_inequality)
        {
            // random_selection goes over as 1 or 0 and pi0's length is passed with it. The result
            // is mapped back through bool_of_int.
            return bool_of_int(Incompatible(poly, int_of_bool(random_selection), pi0,pi0.Length, negated_inequality.poly));
        }

        public void AddLConst(byte clock, int constant)
        {
            // The byte clock index widens to int, so indices range from 0 to 255.
            Add_L_Const(poly, clock, constant);
        }

        public void AddLeqConst(byte clock, int constant)
        {
            Add_Leq_Const(poly, clock, constant);
        }

        public void AddEqConst(byte clock, int constant)
        {
            Add_Eq_Const(poly, clock, constant);
        }

        public void AddGeqConst(byte clock, int constant)
        {
            Add_Geq_Const(poly, clock, constant);
        }

        public void AddGConst(byte clock, int constant)
        {
            Add_G_Const(poly, clock, constant);
        }

        public void AddLVar(byte var1, byte var2)
        {
            // Both arguments are variable indices, so this relates two variables rather than a
            // variable and a constant.
            Add_L_Var(poly, var1, var2);
        }

        public void AddLeqVar(byte var1, byte var2)
        {
            Add_Leq_Var(poly, var1, var2);
        }
        
        public void AddEqVar(byte var1, byte var2)
        {
            Add_Eq_Var(poly, var1, var2);
        }

        public void AddGeqVar(byte var1, byte var2)
        {
            Add_Geq_Var(poly, var1, var2);
        }

        public void AddGVar(byte var1, byte var2)
        {
            Add_G_Var(poly, var1, var2);
        }

        public void Intersection(Polyhedron p2)
        {
            // p2 is passed only by handle and stays owned by its own wrapper.
            Intersection(poly, p2.poly);
        }

        public void Hide(int[] var_set)
        {
            Hide(poly, var_set, var_set.Length);
        }

        public void TimeElapsing(int[] var_set)
        {
            TimeElapsing(poly, var_set, var_set.Length);
        }

        public void Rename(int offset, int[] renaming)
        {
            // The offset travels with the renaming array and its length; a null array throws
            // before any native call.
            Rename(poly, offset, renaming, renaming.Length);
        }


        public static void Seed() 
        {
            // Seeds the native generator with a non-negative value from a new Random, so separate
            // runs generally use different seeds.
            Random rnd = new Random();
            int seed = rnd.Next();
            SeedRand(seed);
        }

    }
}
