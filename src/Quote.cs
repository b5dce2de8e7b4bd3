/*
 * Maps a quote number to a fixed quote text and its author, both chosen once in the constructor
 * and read back through two getters. Valid numbers run from 1 to 29 with no gaps; any other value,
 * including 0, 30 and negatives, throws instead of producing an empty quote. A caller picking a
 * random quote in Unity could use Random.Range(1, 30), whose integer upper bound is exclusive.
 * Several authors occur more than once, so an author does not identify a single quote.
 */
using System;
using UnityEngine;

/// <summary>
/// Holds one quote; with no setters and no other methods the pair never changes after construction,
/// so showing another quote means creating a new instance.
/// </summary>
public class Quote
{
    /// <summary>
    /// Both fields are assigned by exactly one case below, so a constructed Quote never has a null
    /// quote or author.
    /// </summary>
    private string _quote;
    private string _author;

    /// <summary>
    /// The index is one-based: case 1 is the first entry and there is no case 0, so a zero-based
    /// array position must be shifted up by one before calling.
    /// </summary>
    public Quote(int index)
    {
        switch (index)
        {
            case 1:
                // Texts are verbatim strings, so a backslash stays literal and a double quote
                // inside would have to be written twice.
                _quote = @"The smallest minority on earth is the individual. Those who deny individual rights cannot claim to be defenders of minorities.";
                _author = "Ayn Rand";
                break;
            case 2:
                // Single quotes need no escaping inside a verbatim string.
                _quote = @"'Emergencies' have always been the pretext on which the safeguards of individual liberty have been eroded.	";
                _author = "F. A. Hayek";
                break;
            case 3:
                _quote = @"As man now is, God once was; as God is now man may be.";
                _author = "Lorenzo R. Snow";
                break;
            case 4:
                _quote = @"When dictatorship is a fact, revolution becomes a right.";
                _author = "Victor Hugo";
                break;
            case 5:
                _quote = @"Do you not know that we are worms and born to form the angelic butterfly that soars.";
                _author = "Dante Alighieri";
                break;
            case 6:
                _quote = @"If you know the enemy and know yourself you need not fear the results of a hundred battles.";
                _author = "Sun Tzu";
                break;
            case 7:
                _quote = @"A religion that does not require the sacrifice of all things never has power sufficient to produce the faith necessary unto life and salvation.";
                // Here the author field holds the title of a work, so author text is not always a
                // person's name.
                _author = @"Lectures on Faith";
                break;
            case 8:
                _quote = @"Allegiance requires a cause; a cause requires an enemy.";
                _author = @"Leonard C. Lewin";
                break;
            case 9:
                _quote = @"War is the continuation of politics by other means.";
                _author = @"Carl von Clausewitz";
                break;
            case 10:
                _quote = @"It is incumbent on every generation to pay its own debts as it goes. A principle which if acted on would save one-half the wars of the world.";
                _author = @"Thomas Jefferson";
                break;
            case 11:
                _quote = @"I prefer dangerous freedom over peaceful slavery.";
                // This author also appears in cases 10 and 26; repeated authors are normal in this
                // table.
                _author = @"Thomas Jefferson";
                break;
            case 12:
                _quote = @"The more laws, the less justice.";
                _author = @"Marcus Tullius Cicero";
                break;
            case 13:
                _quote = @"Power tends to corrupt and absolute power corrupts absolutely.";
                _author = @"Lord Acton";
                break;
            case 14:
                _quote = @"No other success can compensate for failure in the home.";
                _author = @"David O. Mckay";
                break;
            case 15:
                _quote = @"The reason why men enter into society is the preservation of their property.";
                _author = @"John Locke";
                break;
            case 16:
                _quote = @"Doubt your doubts before you doubt your faith.";
                _author = @"Dieter F. Uchtdorf";
                break;
            case 17:
                _quote = @"Freedom is the right to tell people what they do not want to hear.";
                _author = @"George Orwell";
                break;
            case 18:
                _quote = @"Democracy and socialism have nothing in common but one word, equality. But notice the difference: while democracy seeks equality in liberty, socialism seeks equality in restraint and servitude.";
                _author = @"Alexis de Tocqueville";
                break;
            case 19:
                // The apostrophe in this text is a typographic character, not an ASCII one, so the
                // font that renders quotes must include that glyph.
                _quote = @"Man’s laws cannot make moral what God has declared immoral.";
                _author = @"Dallin H. Oaks";
                break;
            case 20:
                _quote = @"The real tragedy of the poor is the poverty of their aspirations.";
                _author = @"Adam Smith";
                break;
            case 21:
                _quote = @"They who can give up essential liberty to obtain a little temporary safety deserve neither liberty nor safety.";
                _author = @"Benjamin Franklin";
                break;
            case 22:
                _quote = @"To be prepared for war is one of the most effective means of preserving peace.";
                _author = @"George Washington";
                break;
            case 23:
                _quote = @"There is no avoiding war; it can only be postponed to the advantage of others.";
                _author = @"Niccolo Machiavelli";
                break;
            case 24:
                _quote = @"Only the dead have seen the end of the war.";
                _author = @"George Santayana";
                break;
            case 25:
                _quote = @"Older men declare war. But it is the youth that must fight and die.";
                _author = @"Herbert Hoover";
                break;
            case 26:
                _quote = @"Every citizen should be a soldier. This was the case with the Greeks and Romans, and must be that of every free state.";
                _author = @"Thomas Jefferson";
                break;
            case 27:
                _quote = @"War is Hell.";
                _author = @"William Tecumseh Sherman";
                break;
            case 28:
                _quote = @"Every post is honorable in which a man can serve his country.";
                _author = @"George Washington";
                break;
            case 29:
                _quote = @"A free people ought not only to be armed, but disciplined.";
                _author = @"George Washington";
                break;
            default:
                // Adding a quote means a new case numbered 30, and any caller's upper bound must
                // rise with it. The message embeds the number, e.g. index 30 gives "Quote with
                // index 30 doesn't exist!".
                throw new IndexOutOfRangeException(@"Quote with index " + index + @" doesn't exist!");
        }
    }

    /// <summary>
    /// Neither getter trims or formats; each returns exactly what the constructor stored.
    /// </summary>
    public string quote
    {
        get { return _quote; }
    }

    public string author
    {
        get { return _author; }
    }
}
