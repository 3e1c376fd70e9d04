// Stand-in for the native polyhedra.dll that src/LTS/Polyhedron.cs calls through DllImport.
// The real library can't be had; this one exports the same 25 functions with C linkage and
// hands the work on to Debian's Parma Polyhedra Library (NNC polyhedra, since strict bounds
// occur). Variables are numbered from 0, and a polyhedron grows to take any variable it is given.
#include <ppl.hh>
#include <algorithm>
#include <cstdlib>
#include <cstring>
#include <sstream>
#include <string>
#include <vector>

using namespace Parma_Polyhedra_Library;
typedef NNC_Polyhedron Poly;

static void Grow(Poly* p, dimension_type dims)
{
    if (p->space_dimension() < dims)
        p->add_space_dimensions_and_embed(dims - p->space_dimension());
}

static void Add(Poly* p, int v, const Constraint& c)
{
    Grow(p, v + 1);
    p->add_constraint(c);
}

static void AddVars(Poly* p, int v1, int v2, const Constraint& c)
{
    Grow(p, std::max(v1, v2) + 1);
    p->add_constraint(c);
}

// One side of "lhs rel rhs": the terms whose coefficient has the given sign, and the constant.
static std::string Side(const Constraint& c, int sign)
{
    std::ostringstream out;
    bool empty = true;
    for (dimension_type i = 0; i < c.space_dimension(); i++)
    {
        Coefficient a = c.coefficient(Variable(i));
        if (sgn(a) != sign) continue;
        if (!empty) out << "+";
        if (sign < 0) neg_assign(a);
        if (a != 1) out << a << "*";
        out << "v" << i;
        empty = false;
    }
    Coefficient b = c.inhomogeneous_term();
    if (sgn(b) == sign)
    {
        if (!empty) out << "+";
        if (sign < 0) neg_assign(b);
        out << b;
        empty = false;
    }
    if (empty) out << "0";
    return out.str();
}

// expr >= 0, expr > 0 or expr == 0, written with the negative terms on the left.
static std::string ConstraintText(const Constraint& c)
{
    const char* op = c.is_equality() ? "=" : (c.is_strict_inequality() ? "<" : "<=");
    return Side(c, -1) + op + Side(c, 1);
}

// The highest variable the constraint involves, -1 if none.
static int Highest(const Constraint& c)
{
    int highest = -1;
    for (dimension_type i = 0; i < c.space_dimension(); i++)
        if (c.coefficient(Variable(i)) != 0) highest = (int)i;
    return highest;
}

static Linear_Expression Expression(const Constraint& c)
{
    Linear_Expression e(c.inhomogeneous_term());
    for (int i = 0, highest = Highest(c); i <= highest; i++)
        e += c.coefficient(Variable(i)) * Variable(i);
    return e;
}

// The constraint's expression at the point pi0.
static Coefficient Value(const Constraint& c, const int* pi0)
{
    Coefficient value = c.inhomogeneous_term();
    for (int i = 0, highest = Highest(c); i <= highest; i++)
        value += c.coefficient(Variable(i)) * pi0[i];
    return value;
}

extern "C" {

void SeedRand(int seed) { std::srand(seed); }

Poly* TrueConstraint() { return new Poly(0, UNIVERSE); }

Poly* FalseConstraint() { return new Poly(0, EMPTY); }

void Free(Poly* p) { delete p; }

Poly* Clone(Poly* p) { return new Poly(*p); }

// The minimized constraints, sorted, so that equal polyhedra give the same text.
char* GetId(Poly* p)
{
    std::string id;
    if (p->is_empty()) id = "false";
    else if (p->is_universe()) id = "true";
    else
    {
        std::vector<std::string> parts;
        for (const Constraint& c : p->minimized_constraints())
            if (Highest(c) >= 0) parts.push_back(ConstraintText(c));
        std::sort(parts.begin(), parts.end());
        for (size_t i = 0; i < parts.size(); i++)
            id += (i == 0 ? "" : "&") + parts[i];
    }
    // Mono frees a returned string with free().
    return strdup(id.c_str());
}

int IsSatisfiable(Poly* p) { return p->is_empty() ? 0 : 1; }

int IsTrue(Poly* p) { return p->is_universe() ? 1 : 0; }

int IsFalse(Poly* p) { return p->is_empty() ? 1 : 0; }

int GetHighestDimension(Poly* p)
{
    int highest = -1;
    if (p->is_empty()) return highest;
    for (const Constraint& c : p->minimized_constraints())
        highest = std::max(highest, Highest(c));
    return highest;
}

void Add_L_Const(Poly* p, int v, int c) { Add(p, v, Variable(v) < c); }
void Add_Leq_Const(Poly* p, int v, int c) { Add(p, v, Variable(v) <= c); }
void Add_Eq_Const(Poly* p, int v, int c) { Add(p, v, Variable(v) == c); }
void Add_Geq_Const(Poly* p, int v, int c) { Add(p, v, Variable(v) >= c); }
void Add_G_Const(Poly* p, int v, int c) { Add(p, v, Variable(v) > c); }

void Add_L_Var(Poly* p, int v1, int v2) { AddVars(p, v1, v2, Variable(v1) < Variable(v2)); }
void Add_Leq_Var(Poly* p, int v1, int v2) { AddVars(p, v1, v2, Variable(v1) <= Variable(v2)); }
void Add_Eq_Var(Poly* p, int v1, int v2) { AddVars(p, v1, v2, Variable(v1) == Variable(v2)); }
void Add_Geq_Var(Poly* p, int v1, int v2) { AddVars(p, v1, v2, Variable(v1) >= Variable(v2)); }
void Add_G_Var(Poly* p, int v1, int v2) { AddVars(p, v1, v2, Variable(v1) > Variable(v2)); }

void Intersection(Poly* p, Poly* q)
{
    Grow(p, q->space_dimension());
    if (q->space_dimension() == p->space_dimension())
    {
        p->intersection_assign(*q);
        return;
    }
    Poly wider(*q);
    Grow(&wider, p->space_dimension());
    p->intersection_assign(wider);
}

void Hide(Poly* p, int* vars, int n)
{
    Variables_Set hidden;
    for (int i = 0; i < n; i++)
        if ((dimension_type)vars[i] < p->space_dimension()) hidden.insert(Variable(vars[i]));
    p->unconstrain(hidden);
}

void TimeElapsing(Poly* p, int* vars, int n)
{
    for (int i = 0; i < n; i++) Grow(p, vars[i] + 1);
    Linear_Expression direction;
    for (int i = 0; i < n; i++) direction += Variable(vars[i]);
    if (n == 0 || p->is_empty()) return;
    Generator_System rates;
    rates.insert(point());
    rates.insert(ray(direction));
    Poly elapse(rates);
    Grow(&elapse, p->space_dimension());
    p->time_elapse_assign(elapse);
}

void Rename(Poly* p, int offset, int* map, int n)
{
    if (p->is_empty()) return;
    std::vector<dimension_type> target(p->space_dimension());
    dimension_type dims = p->space_dimension();
    for (dimension_type i = 0; i < target.size(); i++)
    {
        long j = (long)i - offset;
        target[i] = (j >= 0 && j < n) ? offset + map[j] : i;
        dims = std::max(dims, target[i] + 1);
    }
    Poly renamed(dims, UNIVERSE);
    for (const Constraint& c : p->minimized_constraints())
    {
        Linear_Expression e(c.inhomogeneous_term());
        for (dimension_type i = 0; i < c.space_dimension(); i++)
            e += c.coefficient(Variable(i)) * Variable(target[i]);
        if (c.is_equality()) renamed.add_constraint(e == 0);
        else if (c.is_strict_inequality()) renamed.add_constraint(e > 0);
        else renamed.add_constraint(e >= 0);
    }
    *p = renamed;
}

// pi0 gives values to the variables 0..n-1. When it violates a constraint of p, negated becomes
// that constraint's negation (the side pi0 lies on); otherwise negated becomes false. Returns 1
// only when the constraint was picked at random among several.
int Incompatible(Poly* p, int random, int* pi0, int n, Poly* negated)
{
    std::vector<Constraint> violated;
    for (const Constraint& c : p->minimized_constraints())
    {
        int highest = Highest(c);
        if (highest < 0 || highest >= n) continue;
        Coefficient value = Value(c, pi0);
        bool holds = c.is_equality() ? value == 0 : (c.is_strict_inequality() ? value > 0 : value >= 0);
        if (!holds) violated.push_back(c);
    }
    if (violated.empty())
    {
        *negated = Poly(0, EMPTY);
        return 0;
    }
    bool picked = random == 1 && violated.size() > 1;
    const Constraint& c = violated[picked ? std::rand() % violated.size() : 0];
    Linear_Expression e = Expression(c);
    Poly result(Highest(c) + 1, UNIVERSE);
    if (c.is_equality()) result.add_constraint(Value(c, pi0) > 0 ? e > 0 : e < 0);
    else if (c.is_strict_inequality()) result.add_constraint(e <= 0);
    else result.add_constraint(e < 0);
    *negated = result;
    return picked ? 1 : 0;
}

}
