/*
 * Defines the dashboard data model and the module values that expose its endpoints. The model has
 * a two-case card content type, a card record and a config that holds a list of cards. Equality,
 * ordering and hashing are written field by field, so a config's equality and order follow from
 * its cards, taken in list order, and each card's follow from its fields and content. The current
 * config lives in a settable static property seeded from Startup.Dashboard. The endpoint values
 * pair TsGen.ApiEndpoint descriptions with Giraffe-style handler functions, and ToGiraffeEndpoint
 * turns one such pair into a handler. RenumberCard rewrites card ids from list positions, while
 * two state-machine structs and two handler singletons carry the asynchronous get and update
 * operations that end in a Result with a string error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using FsToolkit.ErrorHandling;
namespace Jalbeno.Dashboard
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Dashboard
    {
        /// <summary>
        /// Closed set of card contents: RichText wraps one string, and TimeTracker carries no data
        /// and is shared as one instance. The constructor is internal, so code outside this
        /// assembly cannot derive new cases. Tag, the Is tests and every comparison, equality and
        /// hash member branch on exactly these two cases.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class CardContent : IEquatable<CardContent>, IStructuralEquatable, IComparable<CardContent>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The single TimeTracker value, created once when the type initialises and handed out
            /// by the TimeTracker property. IsTimeTracker, Equals and CompareTo test by type, not
            /// by reference, so any _TimeTracker instance behaves the same as this one.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static readonly CardContent _unique_TimeTracker = new CardContent._TimeTracker();

            /// <summary>
            /// Empty body. The DynamicDependency attribute keeps the fields, properties and nested
            /// case types of CardContent from being trimmed, because structured %A printing reaches
            /// them through reflection.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Dashboard.CardContent))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CardContent()
            {
            }

            /// <summary>
            /// Builds a new RichText on each call and stores the text as given, including null.
            /// Equals, CompareTo and GetHashCode all accept a null text: it equals another null,
            /// sorts first under ordinal comparison and hashes as 0.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static CardContent NewRichText(string item)
            {
                return new CardContent.RichText(item);
            }

            /// <summary>
            /// A type test rather than a Tag lookup, so it is true for every RichText instance.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsRichText
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this is CardContent.RichText;
                }
            }

            /// <summary>
            /// Returns the shared singleton, so two reads give the same reference.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public static CardContent TimeTracker
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
                get
                {
                    return _unique_TimeTracker;
                }
            }

            /// <summary>
            /// A type test on the internal case class. It does not compare against the singleton
            /// reference.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public bool IsTimeTracker
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this is CardContent._TimeTracker;
                }
            }

            /// <summary>
            /// 0 for RichText and 1 for TimeTracker, derived from a single type test. CompareTo
            /// subtracts these values and Equals and the hash branch on them, so every member below
            /// assumes exactly two cases with these numbers.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public int Tag
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return (this is CardContent._TimeTracker) ? 1 : 0;
                }
            }

            /// <summary>
            /// Backs the DebuggerDisplay attribute on this type and its cases, giving the debugger
            /// a structured printout of the case and its text.
            /// </summary>
            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Dashboard.CardContent, string>>(new PrintfFormat<FSharpFunc<Dashboard.CardContent, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            /// <summary>
            /// Structured %A printing of the case name and, for RichText, its text.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Dashboard.CardContent, string>>(new PrintfFormat<FSharpFunc<Dashboard.CardContent, string>, Unit, string, string, CardContent>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders values by case first. For two RichText values it then compares their texts
            /// ordinally, and two TimeTracker values are equal. A null argument ranks below any
            /// instance, so the result is 1. For example, RichText "b" against RichText "a" is
            /// positive, and RichText "z" against TimeTracker is negative whatever the text.
            /// </summary>
            public int CompareTo(Dashboard.CardContent obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // Cases are ranked by tag, RichText 0 and TimeTracker 1, so any rich text
                        // sorts before a time tracker. The difference thisTag - otherTag is then
                        // always -1, 0 or 1.
                        int thisTag = this.Tag;
                        int otherTag = obj.Tag;
                        if (thisTag == otherTag)
                        {
                            // The tags are equal here, so obj is also a RichText and the cast
                            // below cannot fail.
                            if (this is CardContent.RichText)
                            {
                                CardContent.RichText thisText = (CardContent.RichText)this;
                                CardContent.RichText otherText = (CardContent.RichText)obj;
                                // Ordinal comparison uses UTF-16 code unit values and ignores
                                // culture, so "Z" (code 90) sorts before "a" (code 97). Callers
                                // should use only the sign of the result, because the magnitude
                                // can be larger than 1.
                                return string.CompareOrdinal(thisText.item, otherText.item);
                            }
                            // Only TimeTracker reaches this point, and it has no data, so two of
                            // them are equal.
                            return 0;
                        }
                        return thisTag - otherTag;
                    }
                    // Any instance ranks above a null argument.
                    return 1;
                }
                else
                {
                    // This branch covers a null receiver: null equals null and ranks below any
                    // instance.
                    if (obj != null)
                    {
                        return -1;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Uses a hard cast. A null argument becomes a null CardContent and yields 1, but an
            /// object of another type throws InvalidCastException.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((Dashboard.CardContent)obj);
            }

            /// <summary>
            /// Same ordering as the typed CompareTo, reached through the structural-comparison
            /// interface. comp is accepted but never consulted: texts are still compared ordinally,
            /// so a culture-aware comparer changes nothing. The cast throws InvalidCastException
            /// for another type.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                Dashboard.CardContent other = (Dashboard.CardContent)obj;
                if (this != null)
                {
                    if (other != null)
                    {
                        int thisTag = this.Tag;
                        int otherTag = other.Tag;
                        if (thisTag == otherTag)
                        {
                            if (this is CardContent.RichText)
                            {
                                CardContent.RichText thisText = (CardContent.RichText)this;
                                CardContent.RichText otherText = (CardContent.RichText)other;
                                return string.CompareOrdinal(thisText.item, otherText.item);
                            }
                            return 0;
                        }
                        return thisTag - otherTag;
                    }
                    return 1;
                }
                else
                {
                    if (other != null)
                    {
                        return -1;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Hashes only what Equals compares, so equal values hash alike. RichText mixes its
            /// text hash into a running value and TimeTracker hashes to its tag, 1. comp is not
            /// used. String hash codes in .NET can differ between process runs, so these hashes
            /// must not be stored or sent anywhere.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (this is CardContent.RichText)
                    {
                        CardContent.RichText richText = (CardContent.RichText)this;
                        int hash = 0;
                        string text = richText.item;
                        // The running value starts at 0, so (0 << 6) + (0 >> 2) is 0, and the
                        // result is -1640531527 plus the text's hash. A null text contributes 0,
                        // which gives exactly -1640531527.
                        hash = -1640531527 + ((text == null ? 0 : text.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                    return ((this is CardContent._TimeTracker) ? 1 : 0);
                }
                return 0;
            }

            /// <summary>
            /// Routes through the generic equality comparer, so the plain and structural hash codes
            /// are always the same number.
            /// </summary>
            public override sealed int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// The as cast turns a null or an object of another type into null, and the result is
            /// then false. Tags must match before texts are compared with string.Equals, which is
            /// ordinal and case-sensitive. comp plays no part.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    Dashboard.CardContent other = obj as Dashboard.CardContent;
                    if (other != null)
                    {
                        int thisTag = this.Tag;
                        int otherTag = other.Tag;
                        if (thisTag == otherTag)
                        {
                            if (this is CardContent.RichText)
                            {
                                CardContent.RichText thisText = (CardContent.RichText)this;
                                CardContent.RichText otherText = (CardContent.RichText)other;
                                return string.Equals(thisText.item, otherText.item);
                            }
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// Typed equality with the same steps as the structural version. Different cases are
            /// never equal, and two TimeTracker values are always equal.
            /// </summary>
            public bool Equals(Dashboard.CardContent obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int thisTag = this.Tag;
                        int otherTag = obj.Tag;
                        if (thisTag == otherTag)
                        {
                            if (this is CardContent.RichText)
                            {
                                CardContent.RichText thisText = (CardContent.RichText)this;
                                CardContent.RichText otherText = (CardContent.RichText)obj;
                                return string.Equals(thisText.item, otherText.item);
                            }
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// Returns false for null or a non-CardContent before the typed Equals runs, so it
            /// never throws on foreign types, unlike CompareTo(object).
            /// </summary>
            public override sealed bool Equals(object obj)
            {
                Dashboard.CardContent other = obj as Dashboard.CardContent;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }


            /// <summary>
            /// The text case. The text is set once by the constructor, and Item exposes it
            /// read-only.
            /// </summary>
            [global::System.Serializable]
            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(CardContent.RichTextDebugView))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class RichText : CardContent
            {
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string item;

                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Dashboard.CardContent))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                internal RichText(string item)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// The data-free case. It is internal, so code outside this assembly reaches it only
            /// through the TimeTracker singleton.
            /// </summary>
            [global::System.Serializable]
            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(CardContent.TimeTrackerDebugView))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            internal class _TimeTracker : CardContent
            {
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Dashboard.CardContent))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                internal _TimeTracker()
                {
                }
            }

            /// <summary>
            /// Debugger proxy that shows the wrapped text as Item instead of the hidden field.
            /// </summary>
            [global::System.Runtime.CompilerServices.SpecialName]
            internal class RichTextDebugView
            {
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal Dashboard.CardContent.RichText _obj;

                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Dashboard.CardContent))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public RichTextDebugView(Dashboard.CardContent.RichText obj)
                {
                    this._obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Debugger proxy for the data-free case. It holds the instance and exposes nothing
            /// else.
            /// </summary>
            [global::System.Runtime.CompilerServices.SpecialName]
            internal class TimeTrackerDebugView
            {
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal Dashboard.CardContent._TimeTracker _obj;

                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Dashboard.CardContent))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public TimeTrackerDebugView(Dashboard.CardContent._TimeTracker obj)
                {
                    this._obj = obj;
                }
            }

        }

        /// <summary>
        /// Card record with an optional title, a numeric id, an optional icon, a content and an
        /// optional colour. Its properties are read-only, and equality, ordering and hashing all
        /// walk these five fields. Ordering goes title, id, icon, content, colour and stops at the
        /// first difference.
        /// </summary>
        [global::System.Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class DashboardCard : IEquatable<DashboardCard>, IStructuralEquatable, IComparable<DashboardCard>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// None when absent. Under generic option comparison a missing title ranks before any
            /// present one, so untitled cards sort first.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal FSharpOption<string> title;

            /// <summary>
            /// RenumberCard sets this to a list index plus one. The record itself checks neither
            /// range nor uniqueness, so duplicates or negative ids pass through unchanged.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int id;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal FSharpOption<string> icon;

            /// <summary>
            /// Required content. Comparison, equality and hashing call this object's own methods
            /// directly, so a card with null content throws NullReferenceException in those
            /// members.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal Dashboard.CardContent content;

            /// <summary>
            /// Optional colour. It is the last field compared and the first folded into the hash.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal FSharpOption<string> color;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public FSharpOption<string> Title
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.title;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public int Id
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.id;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public FSharpOption<string> Icon
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.icon;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public Dashboard.CardContent Content
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.content;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public FSharpOption<string> Color
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.color;
                }
            }

            /// <summary>
            /// Stores each argument as given with no validation. A null option is None, and null
            /// content is accepted here but fails later in the comparison, equality and hash
            /// members.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Dashboard.DashboardCard))]
            public DashboardCard(FSharpOption<string> title, int id, FSharpOption<string> icon, Dashboard.CardContent content, FSharpOption<string> color)
            {
                this.title = title;
                this.id = id;
                this.icon = icon;
                this.content = content;
                this.color = color;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Dashboard.DashboardCard, string>>(new PrintfFormat<FSharpFunc<Dashboard.DashboardCard, string>, Unit, string, string, Dashboard.DashboardCard>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Lexicographic over the fields in declaration order. For example, two cards with
            /// equal titles and ids 2 and 5 return -1 at the id step, without looking at icon,
            /// content or colour.
            /// </summary>
            public int CompareTo(Dashboard.DashboardCard obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int comparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, this.title, obj.title);
                        if (comparison != 0)
                        {
                            return comparison;
                        }
                        // Builds the sign from two tests instead of subtracting, because
                        // subtraction can overflow. int.MinValue minus 1 wraps to a large positive
                        // number, while this form gives 0 - 1 = -1.
                        comparison = (this.id > obj.id ? 1 : 0) - (this.id < obj.id ? 1 : 0);
                        if (comparison != 0)
                        {
                            return comparison;
                        }
                        comparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, this.icon, obj.icon);
                        if (comparison != 0)
                        {
                            return comparison;
                        }
                        // Content compares by case and then by text, so a RichText card sorts
                        // before a TimeTracker card that matches on title, id and icon.
                        comparison = this.content.CompareTo(obj.content, LanguagePrimitives.GenericComparer);
                        if (comparison != 0)
                        {
                            return comparison;
                        }
                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, this.color, obj.color);
                    }
                    // A null argument ranks below this card.
                    return 1;
                }
                else
                {
                    if (obj != null)
                    {
                        return -1;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Uses a hard cast, so an object of another type throws InvalidCastException, and null
            /// yields 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((Dashboard.DashboardCard)obj);
            }

            /// <summary>
            /// Same field order as the typed CompareTo, but the given comp is passed to each option
            /// comparison and to the content comparison instead of the generic comparer.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                Dashboard.DashboardCard other = (Dashboard.DashboardCard)obj;
                if (this != null)
                {
                    if (other != null)
                    {
                        int comparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this.title, other.title);
                        if (comparison != 0)
                        {
                            return comparison;
                        }
                        comparison = (this.id > other.id ? 1 : 0) - (this.id < other.id ? 1 : 0);
                        if (comparison != 0)
                        {
                            return comparison;
                        }
                        comparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this.icon, other.icon);
                        if (comparison != 0)
                        {
                            return comparison;
                        }
                        comparison = this.content.CompareTo(other.content, comp);
                        if (comparison != 0)
                        {
                            return comparison;
                        }
                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this.color, other.color);
                    }
                    return 1;
                }
                else
                {
                    if (other != null)
                    {
                        return -1;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Folds the fields in reverse order, colour first and title last. Each step adds the
            /// field hash and two shifted copies of the running value to a fixed constant, and
            /// relies on integer wraparound in an unchecked context. The first step starts from 0,
            /// so it yields -1640531527 plus the colour hash. The same five fields feed Equals, so
            /// equal cards hash alike.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int hash = 0;
                    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.color) + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (this.content.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.icon) + ((hash << 6) + (hash >> 2)));
                    // The int id is used directly as its own hash contribution.
                    hash = -1640531527 + (this.id + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.title) + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                return 0;
            }

            /// <summary>
            /// Uses the generic equality comparer so this matches the structural hash.
            /// </summary>
            public override sealed int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Short-circuits at the first mismatch, in the order title, id, icon, content, colour.
            /// The given comp is passed to each option test and to the content, and a null or a
            /// foreign object gives false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    Dashboard.DashboardCard other = obj as Dashboard.DashboardCard;
                    if (other != null)
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.title, other.title))
                        {
                            if (this.id == other.id)
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.icon, other.icon))
                                {
                                    if (this.content.Equals(other.content, comp))
                                    {
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.color, other.color);
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// Uses equivalence-relation generic equality for the options, which for string options
            /// is ordinary ordinal string equality. content.Equals is called on this card's
            /// content, so a null content throws here.
            /// </summary>
            public bool Equals(Dashboard.DashboardCard obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.title, obj.title))
                        {
                            if (this.id == obj.id)
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.icon, obj.icon))
                                {
                                    if (this.content.Equals(obj.content))
                                    {
                                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.color, obj.color);
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// Returns false for null or a non-card object instead of throwing.
            /// </summary>
            public override sealed bool Equals(object obj)
            {
                Dashboard.DashboardCard other = obj as Dashboard.DashboardCard;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }

        }

        /// <summary>
        /// Wraps the ordered list of cards. Equality, ordering and hashing all defer to the
        /// structural versions on the F# list, so two configs are equal only when they hold equal
        /// cards in the same order.
        /// </summary>
        [global::System.Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class DashboardConfig : IEquatable<DashboardConfig>, IStructuralEquatable, IComparable<DashboardConfig>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Holds an F# list. The empty list is a real object and valid here, while a null list
            /// makes the comparison, hash and structural equality members throw.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal FSharpList<Dashboard.DashboardCard> cards;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public FSharpList<Dashboard.DashboardCard> Cards
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.cards;
                }
            }

            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Dashboard.DashboardConfig))]
            public DashboardConfig(FSharpList<Dashboard.DashboardCard> cards)
            {
                this.cards = cards;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Dashboard.DashboardConfig, string>>(new PrintfFormat<FSharpFunc<Dashboard.DashboardConfig, string>, Unit, string, string, Dashboard.DashboardConfig>("%+A")).Invoke(this);
            }

            /// <summary>
            /// List comparison goes element by element. The first unequal card decides, and a list
            /// that is a prefix of another sorts first. For example, [a] against [a; b] gives a
            /// negative result.
            /// </summary>
            public int CompareTo(Dashboard.DashboardConfig obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return this.cards.CompareTo(obj.cards, LanguagePrimitives.GenericComparer);
                    }
                    return 1;
                }
                else
                {
                    if (obj != null)
                    {
                        return -1;
                    }
                    return 0;
                }
            }

            public int CompareTo(object obj)
            {
                return CompareTo((Dashboard.DashboardConfig)obj);
            }

            /// <summary>
            /// Same as the typed CompareTo, but the given comp is passed down to every card and its
            /// fields. A hard cast rejects other types with InvalidCastException.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                Dashboard.DashboardConfig other = (Dashboard.DashboardConfig)obj;
                if (this != null)
                {
                    if (other != null)
                    {
                        return this.cards.CompareTo(other.cards, comp);
                    }
                    return 1;
                }
                else
                {
                    if (other != null)
                    {
                        return -1;
                    }
                    return 0;
                }
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int hash = 0;
                    // There is one field and the running value starts at 0, so the result is
                    // -1640531527 plus the list's structural hash, which covers every card in
                    // order.
                    hash = -1640531527 + (this.cards.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                return 0;
            }

            public override sealed int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    Dashboard.DashboardConfig other = obj as Dashboard.DashboardConfig;
                    if (other != null)
                    {
                        // Structural list equality with comp passed down to each card's Equals.
                        // Lists of different length are never equal.
                        return this.cards.Equals(other.cards, comp);
                    }
                    return false;
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// Equivalence-relation equality on the lists, which calls each card's equality in
            /// turn.
            /// </summary>
            public bool Equals(Dashboard.DashboardConfig obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<Dashboard.DashboardCard>>(this.cards, obj.cards);
                    }
                    return false;
                }
                else
                {
                    return obj == null;
                }
            }

            public override sealed bool Equals(object obj)
            {
                Dashboard.DashboardConfig other = obj as Dashboard.DashboardConfig;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }

        }

        /// <summary>
        /// The config shared across the process, starting from
        /// Startup.Dashboard.defaultDashboardConfig and replaceable through the setter. There is no
        /// locking, but a reference assignment is atomic, so a reader sees either the old or the
        /// new config in full, never a mix. Two concurrent writers simply leave whichever
        /// assignment lands last.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static Dashboard.DashboardConfig dashboardConfig { get; set; } = Startup.Dashboard.defaultDashboardConfig;

        /// <summary>
        /// The expression body reads Startup.Dashboard on every access. Each value pairs an
        /// ApiEndpoint description with a handler that takes the next HttpFunc and returns one
        /// wrapping it.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static Tuple<TsGen.ApiEndpoint, FSharpFunc<FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>> updateDefaultDashboard => Startup.Dashboard.updateDefaultDashboardEndpoint;

        /// <summary>
        /// Same shape as the update endpoint, also read from Startup.Dashboard on each access.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static Tuple<TsGen.ApiEndpoint, FSharpFunc<FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>> getDefaultDashboard => Startup.Dashboard.getDefaultDashboardEndpoint;

        /// <summary>
        /// All endpoint pairs as one F# list, read from Startup.Dashboard on each access. Order is
        /// whatever that list holds.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static FSharpList<Tuple<TsGen.ApiEndpoint, FSharpFunc<FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>>> endpoints => Startup.Dashboard.endpointList;

        /// <summary>
        /// Only the handler functions, of the same type that ToGiraffeEndpoint returns, read from
        /// Startup.Dashboard on each access.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static FSharpList<FSharpFunc<FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>> giraffeEndpoints => Startup.Dashboard.endpointHandlers;

        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal partial struct UpdateDashboardStateMachine : global::System.Runtime.CompilerServices.IAsyncStateMachine, IResumableStateMachine<TaskResultStateMachineData<Unit, string>>
        {
            /// <summary>
            /// Builder state for the update task, holding once it finishes the Result of unit or a
            /// string error.
            /// </summary>
            public TaskResultStateMachineData<Unit, string> Data;

            /// <summary>
            /// Records where execution resumes on the next step after an await.
            /// </summary>
            public int ResumptionPoint;

            /// <summary>
            /// The DashboardConfig for the update. It is kept in the struct so it stays available
            /// across suspension points.
            /// </summary>
            public Dashboard.DashboardConfig request;

            /// <summary>
            /// Explicit interface members through which the resumable-task machinery reads the
            /// resume point.
            /// </summary>
            int IResumableStateMachine<TaskResultStateMachineData<Unit, string>>.ResumptionPoint
            {
                get
                {
                    return this.ResumptionPoint;
                }
            }

            /// <summary>
            /// Lets the machinery read and replace the builder state. Because this is a struct, the
            /// write lands in whichever copy the caller holds.
            /// </summary>
            TaskResultStateMachineData<Unit, string> IResumableStateMachine<TaskResultStateMachineData<Unit, string>>.Data
            {
                get
                {
                    return this.Data;
                }
                set
                {
                    this.Data = value;
                }
            }
        }

        [global::System.Serializable]
        internal sealed partial class UpdateDefaultDashboardHandler : OptimizedClosures.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Dashboard.DashboardConfig, Task<FSharpResult<Unit, string>>>
        {
            /// <summary>
            /// A stateless two-argument function from an HttpContext and a DashboardConfig to a
            /// task of Result of unit or a string error. The optimized closure base lets callers
            /// supply both arguments in one Invoke, without building an intermediate function.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal UpdateDefaultDashboardHandler()
            {
            }

            /// <summary>
            /// It holds no state, so one shared instance serves every call.
            /// </summary>
            internal static readonly Dashboard.UpdateDefaultDashboardHandler Instance = new Dashboard.UpdateDefaultDashboardHandler();
        }

        /// <summary>
        /// Two-argument function over a zero-based index and a card, as a list map with index
        /// passes them. It is stateless, so the single Instance is shared.
        /// </summary>
        [global::System.Serializable]
        internal sealed class RenumberCard : OptimizedClosures.FSharpFunc<int, Dashboard.DashboardCard, Dashboard.DashboardCard>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal RenumberCard()
            {
            }

            public override Dashboard.DashboardCard Invoke(int index, Dashboard.DashboardCard card)
            {
                // Builds a new card instead of changing the input: the id becomes index + 1 and
                // the other four fields pass through unchanged. For example, the card at index 0
                // gets id 1, and the one at index 2 gets id 3.
                return new Dashboard.DashboardCard(card.title, index + 1, card.icon, card.content, card.color);
            }

            internal static readonly Dashboard.RenumberCard Instance = new Dashboard.RenumberCard();
        }

        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal partial struct GetDashboardStateMachine : global::System.Runtime.CompilerServices.IAsyncStateMachine, IResumableStateMachine<TaskResultStateMachineData<Dashboard.DashboardConfig, string>>
        {
            /// <summary>
            /// Builder state for the get task, holding once it finishes the Result with a
            /// DashboardConfig or a string error.
            /// </summary>
            public TaskResultStateMachineData<Dashboard.DashboardConfig, string> Data;

            /// <summary>
            /// Records where execution resumes after an await. This machine has no request field
            /// because the get operation takes only the context and unit.
            /// </summary>
            public int ResumptionPoint;

            /// <summary>
            /// Exposes the resume point to the resumable-task machinery.
            /// </summary>
            int IResumableStateMachine<TaskResultStateMachineData<Dashboard.DashboardConfig, string>>.ResumptionPoint
            {
                get
                {
                    return this.ResumptionPoint;
                }
            }

            /// <summary>
            /// Lets the machinery read and replace the builder state on this struct copy.
            /// </summary>
            TaskResultStateMachineData<Dashboard.DashboardConfig, string> IResumableStateMachine<TaskResultStateMachineData<Dashboard.DashboardConfig, string>>.Data
            {
                get
                {
                    return this.Data;
                }
                set
                {
                    this.Data = value;
                }
            }
        }

        [global::System.Serializable]
        internal sealed partial class GetDefaultDashboardHandler : OptimizedClosures.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Unit, Task<FSharpResult<Dashboard.DashboardConfig, string>>>
        {
            /// <summary>
            /// A stateless two-argument function of an HttpContext and unit, returning a task of
            /// Result with the config or a string error. The unit argument marks a request with no
            /// body to read.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal GetDefaultDashboardHandler()
            {
            }

            /// <summary>
            /// Shared instance, since the function captures nothing.
            /// </summary>
            internal static readonly Dashboard.GetDefaultDashboardHandler Instance = new Dashboard.GetDefaultDashboardHandler();
        }

        /// <summary>
        /// Single-argument function over one endpoint pair, so it fits a list map over endpoint
        /// pairs. It is stateless, and one Instance is shared.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ToGiraffeEndpoint : FSharpFunc<Tuple<TsGen.ApiEndpoint, FSharpFunc<FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>>, FSharpFunc<FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ToGiraffeEndpoint()
            {
            }

            public override FSharpFunc<FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>> Invoke(
                Tuple<TsGen.ApiEndpoint, FSharpFunc<FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>> tupledArg)
            {
                TsGen.ApiEndpoint apiEndpoint = tupledArg.Item1;
                FSharpFunc<FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>> endpointFn = tupledArg.Item2;
                // Passes the description and the handler on unchanged and returns whatever
                // TinyTypeGen.Giraffe.toGiraffeEndpoint builds from them.
                return TinyTypeGen.Giraffe.toGiraffeEndpoint(apiEndpoint, endpointFn);
            }

            /// <summary>
            /// Shared instance, since the function captures nothing.
            /// </summary>
            internal static readonly Dashboard.ToGiraffeEndpoint Instance = new Dashboard.ToGiraffeEndpoint();
        }

        [global::System.Serializable]
        internal sealed partial class EndpointsHandler : FSharpFunc<FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>
        {
            /// <summary>
            /// The handler list this function value is built with.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>> handlers;

            /// <summary>
            /// Stores the list as given. F# lists are immutable, so changes made elsewhere cannot
            /// alter the handlers held here, and an empty list is accepted.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EndpointsHandler(FSharpList<FSharpFunc<FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>> handlers)
            {
                this.handlers = handlers;
            }
        }
    }
}
