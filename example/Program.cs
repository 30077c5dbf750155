/*
 * Starts the module the way its host would, then exercises three pieces against the runtime and Qt
 * replacements: a string list built from the arguments and walked with a foreach container, a
 * MultiPageWidget whose signals print through lambdas, and a calculate object fed up to three
 * numeric arguments. Each piece is torn down before the next, and the LanguageSupport block is
 * destroyed last.
 */
using System;
using System.Globalization;

// The start: loads the module as its host does (the LanguageSupport constructor, then Initialize),
// then does what the rest of the program does first, printing what comes back at each step. Numbers
// among the arguments are the calculation's three inputs.
internal static unsafe class Program {
    static void Main(string[] args) {
        CrtImplementationDetails.LanguageSupport support;
        Module1.constructor(&support);
        Module1.Initialize(&support);
        Console.WriteLine("module started: " + (Module1.domainInitialized == 1) + ", resource trees registered: " + Module1.qtResources.Count);

        QStringList list;
        Module1.constructor(&list);
        foreach (string arg in args) {
            QString text;
            // qStringFromText returns its first argument, so the new string is appended, the list
            // takes its own reference, and the temporary's reference is dropped on the next line.
            Module1.append(&list, Module1.qStringFromText(&text, arg));
            Module1.qStringDestroy(&text);
        }
        Console.WriteLine("string list of " + Module1.size((QList_QString*)&list) + ":");
        QForeachContainer_QStringList each;
        // The container at +0 shares the list's data block with one more reference, so the walk
        // keeps its data even though list is released only afterwards.
        Module1.constructor((QStringList*)&each, &list);
        *(int*)((nint)(&each) + 4) = 0;
        // The current iterator lives at +8 and the end at +12; condition and increment read them
        // in place, so both must be set before the loop starts.
        Module1.constBegin((QList_QString*)&each, (QList_QString.const_iterator*)((nint)(&each) + 8));
        Module1.constEnd((QList_QString*)&each, (QList_QString.const_iterator*)((nint)(&each) + 12));
        for (; Module1.condition(&each); Module1.increment((QList_QString.const_iterator*)((nint)(&each) + 8))) {
            Console.WriteLine("  " + Module1.qStringText(Module1.item((QList_QString.const_iterator*)((nint)(&each) + 8))));
            *(int*)((nint)(&each) + 4) -= 1;
        }
        Module1.destructor(&each);
        Module1.destructor(&list);

        // The stack pointer goes at +20 and the combo box at +24, where insertPage puts each page
        // and its title at the same index.
        MultiPageWidget* pages = (MultiPageWidget*)Module1.qtNew(32);
        *(int*)((nint)pages + 20) = (int)Module1.qtNew(20);
        *(int*)((nint)pages + 24) = (int)Module1.qtNew(20);
        // Signal 0 carries in argv[1] a pointer to the int index, as currentIndexChanged builds
        // it; signal 1 carries a QString pointer.
        Module1.qConnect(pages, 0, argv => Console.WriteLine("  signal currentIndexChanged(" + *(int*)argv[1] + ")"));
        Module1.qConnect(pages, 1, argv => Console.WriteLine("  signal pageTitleChanged(" + Module1.qStringText((QString*)argv[1]) + ")"));
        foreach (string title in new[] { "Welcome", "Details" }) {
            QWidget* page = (QWidget*)Module1.qtNew(20);
            QString text;
            Module1.qSetWindowTitle(page, Module1.qStringFromText(&text, title));
            Module1.qStringDestroy(&text);
            Module1.addPage(pages, page);
        }
        Console.WriteLine("multi-page widget: " + Module1.count(pages) + " pages, current " + Module1.currentIndex(pages));
        Module1.setCurrentIndex(pages, 1);
        QString renamed;
        Module1.setPageTitle(pages, Module1.qStringFromText(&renamed, "Options"));
        Module1.qStringDestroy(&renamed);
        Console.WriteLine("  current " + Module1.currentIndex(pages) + ", titles: "
            + string.Join(", ", Module1.qtObject((void*)*(int*)((nint)pages + 24)).Items));
        Module1.destructor(pages);

        calculate* calc = (calculate*)Module1.qtNew(60);
        foreach (int offset in new[] { 8, 20, 24, 28 }) {
            *(int*)((nint)calc + offset) = (int)Module1.qtNew(20);
        }
        // Missing or unparsed inputs stay NaN, which checkInput rejects because NaN > 0.0 is
        // false. For the arguments "2 x 5" the inputs become 2, 5 and NaN.
        double[] inputs = { double.NaN, double.NaN, double.NaN };
        int n = 0;
        foreach (string arg in args) {
            // The invariant culture makes "1.5" parse the same in every locale; once three numbers
            // are taken, further arguments are ignored.
            if (n < 3 && double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out double value)) {
                inputs[n++] = value;
            }
        }
        for (int i = 0; i < 3; i++) {
            *(double*)((nint)calc + 32 + i * 8) = inputs[i];
        }
        Module1.qConnect(calc, 0, argv => Console.WriteLine("  signal resultReady(" + *(bool*)argv[1] + ")"));
        Module1.qConnect(calc, 1, argv => Console.WriteLine("  signal finished()"));
        Console.WriteLine("calculation on " + string.Join(", ", inputs) + ":");
        Module1.run(calc);
        // The byte at +56 is nonzero once any check has flagged an input.
        Console.WriteLine("  error: " + (*(sbyte*)((nint)calc + 56) != 0));
        Module1.qObjectDestroy((QObject*)calc);
        Module1.destructor(&support);
    }
}
