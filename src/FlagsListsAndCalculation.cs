/*
 * Provides low-level helpers that work on raw pointers and fixed byte offsets. They cover
 * flag-wrapper constructors, teardown and copy-on-write detaching for Qt lists and hashes, small
 * math routines, and state handling for several pages and a calculation object. The list types
 * follow one pattern: detach calls detach_helper only when the reference count is not 1, and
 * destructor calls free only when dropping a reference leaves no owner. free destroys the live
 * node range and then releases the block. The hashes follow the same shape through destructor,
 * freeData, deleteNode and deletingDestructor. Pointers are read and written as 32-bit ints, and
 * node steps are 4 bytes, so the offsets depend on 4-byte pointers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
	internal unsafe static void qt_noop()
	{
	}

	/// <summary>
	/// Stores the character in the first byte of the wrapper and returns the same pointer, so the
	/// call can be used inside an expression.
	/// </summary>
	internal unsafe static QLatin1Char* constructor(QLatin1Char* a, sbyte c)
	{
		*(sbyte*)a = c;
		return a;
	}

	/// <summary>
	/// Placement form: returns the caller's storage address unchanged, so the object is built in
	/// memory the caller already owns and nothing is allocated.
	/// </summary>
	internal unsafe static void* @new(uint __unnamed000, void* _Where)
	{
		return _Where;
	}

	/// <summary>
	/// Releases nothing, matching the placement form above, because the storage belongs to the
	/// caller.
	/// </summary>
	internal unsafe static void delete(void* a, void* b)
	{
	}

	[SpecialName]
	internal unsafe static std._Container_base_aux* assign(std._Container_base_aux* a, std._Container_base_aux* b)
	{
		return a;
	}

	internal unsafe static sbyte* what(std.logic_error* a)
	{
		// The message string sits at byte offset 12 inside the exception object, and its character
		// buffer is returned as the text.
		return stdStringCStr((std.basic_string*)((IntPtr)a + 12));
	}

	internal unsafe static sbyte* what(std.runtime_error* a)
	{
		// Uses the same layout as the logic_error overload, with the message string at offset 12.
		return stdStringCStr((std.basic_string*)((IntPtr)a + 12));
	}

	[SpecialName]
	internal unsafe static QStringList* constructor(QStringList* a, QStringList* l)
	{
		// A string list has the same layout as a list of strings, so the copy is delegated to the
		// list copy constructor through a cast.
		constructor((QList_QString*)a, (QList_QString*)l);
		return a;
	}

	[SpecialName]
	internal unsafe static du* constructor(du* a, du* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static dr* constructor(dr* a, dr* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	internal unsafe static dr* constructor(dr* a, void** b)
	{
		*(int*)a = 0;
		return a;
	}

	/// <summary>
	/// Copy constructor: a QFlags value holds one 32-bit bit set, so copying it is a single int
	/// store. The other QFlags copy constructors in this class work the same way.
	/// </summary>
	[SpecialName]
	internal unsafe static QFlags_AlignmentFlag* constructor(QFlags_AlignmentFlag* a, QFlags_AlignmentFlag* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	/// <summary>
	/// Wraps a single enumerator: its integer value becomes the stored bits, so the result is a set
	/// that contains exactly that flag.
	/// </summary>
	internal unsafe static QFlags_AlignmentFlag* constructor(QFlags_AlignmentFlag* a, Qt.AlignmentFlag f)
	{
		*(int*)a = (int)f;
		return a;
	}

	/// <summary>
	/// Builds an empty set: the stored bits become 0, so no flag tests as set.
	/// </summary>
	internal unsafe static QFlags_AlignmentFlag* constructor(QFlags_AlignmentFlag* a, void** b)
	{
		*(int*)a = 0;
		return a;
	}

	[SpecialName]
	internal unsafe static QFlags_ImageConversionFlag* constructor(QFlags_ImageConversionFlag* a, QFlags_ImageConversionFlag* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	internal unsafe static QFlags_ImageConversionFlag* constructor(QFlags_ImageConversionFlag* a, Qt.ImageConversionFlag f)
	{
		*(int*)a = (int)f;
		return a;
	}

	[SpecialName]
	internal unsafe static dk* constructor(dk* a, dk* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static QFlags_QMessageBox_StandardButton* constructor(QFlags_QMessageBox_StandardButton* a, QFlags_QMessageBox_StandardButton* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static dt* constructor(dt* a, dt* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static QFlags_KeyboardModifier* constructor(QFlags_KeyboardModifier* a, QFlags_KeyboardModifier* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static dw* constructor(dw* a, dw* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static dx* constructor(dx* a, dx* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static dy* constructor(dy* a, dy* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static dz* constructor(dz* a, dz* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static ea* constructor(ea* a, ea* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static QFlags_MatchFlag* constructor(QFlags_MatchFlag* a, QFlags_MatchFlag* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static ec* constructor(ec* a, ec* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static QFlags_OpenModeFlag* constructor(QFlags_OpenModeFlag* a, QFlags_OpenModeFlag* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static fd* constructor(fd* a, fd* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static fe* constructor(fe* a, fe* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static ff* constructor(ff* a, ff* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	internal unsafe static void destructor(QList_QString* a)
	{
		// The data pointer at offset 0 may be null and is checked first. Otherwise one shared
		// reference is dropped, and free runs only when qAtomicDeref returns false, meaning no
		// other list still holds the block.
		if (*(int*)a != 0 && !qAtomicDeref((QBasicAtomicInt*)(*(int*)a)))
		{
			free(a, (QListData.Data*)(*(int*)a));
		}
	}

	/// <summary>
	/// The start of the old shared nodes is saved before qListDetach gives the list a fresh block,
	/// because afterwards the list no longer points at them. node_copy then fills the new range
	/// from that saved start. pData is the old block: its reference is dropped, and it is freed if
	/// this list was its last holder.
	/// </summary>
	internal unsafe static void detach_helper(QList_QString* a)
	{
		QListData.Data* pData = null;
		QList_QString.Node* pFrom = (QList_QString.Node*)qListBegin((QListData*)a);
		pData = qListDetach((QListData*)a);
		node_copy(a, (QList_QString.Node*)qListBegin((QListData*)a), (QList_QString.Node*)qListEnd((QListData*)a), pFrom);
		if (!qAtomicDeref((QBasicAtomicInt*)pData))
		{
			free(a, pData);
		}
	}

	internal unsafe static void free(QList_QString* a, QListData.Data* d)
	{
		// Node storage begins 20 bytes into the block, and the ints at offsets 8 and 12 are the
		// begin and end indexes, 4 bytes per node. Example: begin 2 and end 5 give the range d+28
		// up to d+40, so three strings are destroyed.
		node_destruct(a, (QList_QString.Node*)((IntPtr)d + 20 + *(int*)((IntPtr)d + 8) * 4), (QList_QString.Node*)((IntPtr)d + 20 + *(int*)((IntPtr)d + 12) * 4));
		// The block itself is released only if its reference count reads 0 at this point.
		if (qAtomicEquals((QBasicAtomicInt*)d, 0))
		{
			qFree(d);
		}
	}

	internal unsafe static void node_destruct(QList_QString* a, QList_QString.Node* from, QList_QString.Node* to)
	{
		// Walks backward from the end, stepping 4 bytes before each destroy. The slot at the
		// original to is never touched, and the slot at from is the last one destroyed; an empty
		// range does nothing.
		while (from != to)
		{
			to = (QList_QString.Node*)((IntPtr)to - 4);
			// Flag 0 tears down the string in place without freeing the slot, because the slot is
			// part of the list block.
			deletingDestructor((QString*)to, 0u);
		}
	}

	internal unsafe static void* deletingDestructor(QString* a, uint b)
	{
		qStringDestroy(a);
		// Only bit 0 of b decides whether the storage is also released after teardown, so 1
		// deletes and 0 only destroys.
		if ((b & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}

	internal unsafe static void destructor(QStringList* a)
	{
		destructor((QList_QString*)a);
	}

	internal unsafe static void destructor(advancedPage* a)
	{
		baseDestructor(a);
	}

	internal unsafe static void saveIndex(advancedPage* a, int index)
	{
		// The index at offset 64 is updated only while the byte at offset 60 equals 1. Any other
		// value leaves the previously saved index in place.
		if (*(sbyte*)((IntPtr)a + 60) == 1)
		{
			*(int*)((IntPtr)a + 64) = index;
		}
	}

	internal unsafe static void saveFirstPosition(advancedPage* a, int pos)
	{
		*(int*)((IntPtr)a + 72) = pos;
	}

	internal unsafe static void saveSecondPosition(advancedPage* a, int pos)
	{
		*(int*)((IntPtr)a + 76) = pos;
	}

	internal unsafe static void saveThirdPosition(advancedPage* a, int pos)
	{
		*(int*)((IntPtr)a + 80) = pos;
	}

	internal unsafe static void saveFourthPosition(advancedPage* a, int pos)
	{
		*(int*)((IntPtr)a + 84) = pos;
	}

	internal unsafe static void restoreFirstPosition(advancedPage* a, int min, int max)
	{
		// The saved position is applied only when the widget pointer at offset 28 is non-null and
		// the stored value is not -1. A value of -1 leaves the widget as it is.
		if (*(int*)((IntPtr)a + 28) != 0 && *(int*)((IntPtr)a + 72) != -1)
		{
			qSetValue(*(int*)((IntPtr)a + 28), *(int*)((IntPtr)a + 72));
		}
	}

	internal unsafe static void restoreSecondPosition(advancedPage* a, int min, int max)
	{
		if (*(int*)((IntPtr)a + 32) != 0 && *(int*)((IntPtr)a + 76) != -1)
		{
			qSetValue(*(int*)((IntPtr)a + 32), *(int*)((IntPtr)a + 76));
		}
	}

	internal unsafe static void restoreThirdPosition(advancedPage* a, int min, int max)
	{
		if (*(int*)((IntPtr)a + 36) != 0 && *(int*)((IntPtr)a + 80) != -1)
		{
			qSetValue(*(int*)((IntPtr)a + 36), *(int*)((IntPtr)a + 80));
		}
	}

	internal unsafe static void restoreFourthPosition(advancedPage* a, int min, int max)
	{
		if (*(int*)((IntPtr)a + 40) != 0 && *(int*)((IntPtr)a + 84) != -1)
		{
			qSetValue(*(int*)((IntPtr)a + 40), *(int*)((IntPtr)a + 84));
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool eventFilter(advancedPage* a, QObject* @object, QEvent* @event)
	{
		bool result;
		// Returns true for every wheel event, which under Qt's event filter contract stops the
		// event before it reaches the watched object. All other event types pass through.
		if (qEventType(@event) == QEvent.Type.Wheel)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	internal unsafe static QFlags_MatchFlag* constructor(QFlags_MatchFlag* a, Qt.MatchFlag f)
	{
		*(int*)a = (int)f;
		return a;
	}

	internal unsafe static jw* constructor(jw* a, void** b)
	{
		*(int*)a = 0;
		return a;
	}

	internal unsafe static jy* constructor(jy* a, void** b)
	{
		*(int*)a = 0;
		return a;
	}

	internal unsafe static jz* constructor(jz* a, void** b)
	{
		*(int*)a = 0;
		return a;
	}

	internal unsafe static ka* constructor(ka* a, void** b)
	{
		*(int*)a = 0;
		return a;
	}

	internal unsafe static kb* constructor(kb* a, void** b)
	{
		*(int*)a = 0;
		return a;
	}

	internal unsafe static kc* constructor(kc* a, void** b)
	{
		*(int*)a = 0;
		return a;
	}

	internal unsafe static kd* constructor(kd* a, void** b)
	{
		*(int*)a = 0;
		return a;
	}

	internal unsafe static ke* constructor(ke* a, void** b)
	{
		*(int*)a = 0;
		return a;
	}

	internal unsafe static kh* constructor(kh* a, void** b)
	{
		*(int*)a = 0;
		return a;
	}

	[SpecialName]
	internal unsafe static QFlags_RenderHint* constructor(QFlags_RenderHint* a, QFlags_RenderHint* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static jl* constructor(jl* a, jl* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	internal unsafe static int size(QList_customLineEditPtr* a)
	{
		// The count is read through the shared list header, so the element type does not matter
		// here.
		return qListSize((QListData*)a);
	}

	internal unsafe static int size(QList_questionData* a)
	{
		return qListSize((QListData*)a);
	}

	internal unsafe static QFlags_MatchFlag* constructor(QFlags_MatchFlag* a, void** b)
	{
		*(int*)a = 0;
		return a;
	}

	[SpecialName]
	internal unsafe static ju* constructor(ju* a, ju* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static jw* constructor(jw* a, jw* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static jx* constructor(jx* a, jx* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static jy* constructor(jy* a, jy* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static jz* constructor(jz* a, jz* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static ka* constructor(ka* a, ka* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static kb* constructor(kb* a, kb* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static kc* constructor(kc* a, kc* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static kd* constructor(kd* a, kd* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static ke* constructor(ke* a, ke* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static kh* constructor(kh* a, kh* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static ki* constructor(ki* a, ki* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static kj* constructor(kj* a, kj* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static km* constructor(km* a, km* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static kn* constructor(kn* a, kn* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static kq* constructor(kq* a, kq* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static kr* constructor(kr* a, kr* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static ks* constructor(ks* a, ks* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static kt* constructor(kt* a, kt* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static ku* constructor(ku* a, ku* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static kv* constructor(kv* a, kv* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static kw* constructor(kw* a, kw* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static lf* constructor(lf* a, lf* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static lg* constructor(lg* a, lg* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static lh* constructor(lh* a, lh* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static lk* constructor(lk* a, lk* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static ll* constructor(ll* a, ll* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	[SpecialName]
	internal unsafe static QFlags_QDialogButtonBox_StandardButton* constructor(QFlags_QDialogButtonBox_StandardButton* a, QFlags_QDialogButtonBox_StandardButton* f)
	{
		*(int*)a = *(int*)f;
		return a;
	}

	internal unsafe static void destructor(QList_QStyleOptionQ3ListViewItem* a)
	{
		// Follows the same null check and shared-release rule as the string list destructor.
		if (*(int*)a != 0 && !qAtomicDeref((QBasicAtomicInt*)(*(int*)a)))
		{
			free(a, (QListData.Data*)(*(int*)a));
		}
	}

	internal unsafe static customLineEdit* value(QList_customLineEditPtr* a, int i)
	{
		customLineEdit* result;
		// An out-of-range i, meaning negative or at least the count, yields null instead of
		// failing. Example: on a 3-element list, index 2 returns the third pointer and index 3
		// returns null.
		if (i < 0 || i >= qListSize((QListData*)a))
		{
			result = null;
		}
		else
		{
			// The 32-bit node content read through item is taken as the customLineEdit address
			// itself.
			result = (customLineEdit*)(*(int*)item((QList_customLineEditPtr.Node*)qListAt((QListData*)a, i)));
		}
		return result;
	}

	internal unsafe static void detach(QList_customLineEditPtr* a)
	{
		// The shared data is copied only when its reference count is not 1, so a list with a
		// single owner is changed in place.
		if (qAtomicNotEquals((QBasicAtomicInt*)(*(int*)a), 1))
		{
			detach_helper(a);
		}
	}

	internal unsafe static void detach(QHash_QString_QString* a)
	{
		// For hashes the reference count sits 8 bytes into the data block, unlike lists, where it
		// is at offset 0.
		if (qAtomicNotEquals((QBasicAtomicInt*)(*(int*)a + 8), 1))
		{
			detach_helper(a);
		}
	}

	internal unsafe static QHash_QString_QString.iterator* constructor(QHash_QString_QString.iterator* a, void* node)
	{
		*(int*)a = (int)node;
		return a;
	}

	internal unsafe static void free(QList_QStyleOptionQ3ListViewItem* a, QListData.Data* d)
	{
		// Uses the same begin and end arithmetic as the string list free, with a 20-byte header
		// and 4-byte slots.
		node_destruct(a, (QList_QStyleOptionQ3ListViewItem.Node*)((IntPtr)d + 20 + *(int*)((IntPtr)d + 8) * 4), (QList_QStyleOptionQ3ListViewItem.Node*)((IntPtr)d + 20 + *(int*)((IntPtr)d + 12) * 4));
		if (qAtomicEquals((QBasicAtomicInt*)d, 0))
		{
			qFree(d);
		}
	}

	internal unsafe static void destructor(QList_customLineEditPtr* a)
	{
		if (*(int*)a != 0 && !qAtomicDeref((QBasicAtomicInt*)(*(int*)a)))
		{
			free(a, (QListData.Data*)(*(int*)a));
		}
	}

	internal unsafe static void detach_helper(QList_customLineEditPtr* a)
	{
		QListData.Data* pData = null;
		QList_customLineEditPtr.Node* pFrom = (QList_customLineEditPtr.Node*)qListBegin((QListData*)a);
		pData = qListDetach((QListData*)a);
		node_copy(a, (QList_customLineEditPtr.Node*)qListBegin((QListData*)a), (QList_customLineEditPtr.Node*)qListEnd((QListData*)a), pFrom);
		if (!qAtomicDeref((QBasicAtomicInt*)pData))
		{
			free(a, pData);
		}
	}

	internal unsafe static void node_construct(QList_customLineEditPtr* a, QList_customLineEditPtr.Node* n, customLineEdit** t)
	{
		*(int*)n = *(int*)t;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool same_key(QHashNode_QString_QString* a, uint h0, QString* key0)
	{
		int result;
		// The cached hash at offset 4 is compared first, and the key string at offset 8 only when
		// the hashes match. Nodes with a different hash therefore never reach the string
		// comparison.
		if ((int)h0 == *(int*)((IntPtr)a + 4) && qStringEquals(key0, (QString*)((IntPtr)a + 8)))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	internal unsafe static QHashDummyNode_QString_QString* constructor(QHashDummyNode_QString_QString* a, QString* key0)
	{
		// Only the key field at offset 8 is written here.
		qStringCopy((QString*)((IntPtr)a + 8), key0);
		return a;
	}

	internal unsafe static void node_destruct(QList_QStyleOptionQ3ListViewItem* a, QList_QStyleOptionQ3ListViewItem.Node* from, QList_QStyleOptionQ3ListViewItem.Node* to)
	{
		while (from != to)
		{
			// Slots hold pointers to separately allocated objects. Null entries are skipped, and
			// the rest are destroyed with flag 1, which also releases their storage.
			to = (QList_QStyleOptionQ3ListViewItem.Node*)((IntPtr)to - 4);
			QStyleOptionQ3ListViewItem* ptr = (QStyleOptionQ3ListViewItem*)(*(int*)to);
			if (ptr != null)
			{
				deletingDestructor(ptr, 1u);
			}
		}
	}

	internal unsafe static void free(QList_customLineEditPtr* a, QListData.Data* d)
	{
		node_destruct(a, (QList_customLineEditPtr.Node*)((IntPtr)d + 20 + *(int*)((IntPtr)d + 8) * 4), (QList_customLineEditPtr.Node*)((IntPtr)d + 20 + *(int*)((IntPtr)d + 12) * 4));
		if (qAtomicEquals((QBasicAtomicInt*)d, 0))
		{
			qFree(d);
		}
	}

	internal unsafe static void node_copy(QList_customLineEditPtr* a, QList_customLineEditPtr.Node* from, QList_customLineEditPtr.Node* to, QList_customLineEditPtr.Node* src)
	{
	}

	internal unsafe static void freeData(QHash_QString_QString* a, QHashData* d)
	{
		// The data block doubles as the end marker: each bucket chain is walked until a node
		// equals d rather than null. The bucket array address is at offset 4 and the bucket count
		// at offset 24. Example: with 2 buckets and a first chain A, B, d, A and B are freed and
		// then the second bucket is walked.
		QHashNode_QString_QString* end = (QHashNode_QString_QString*)d;
		QHashNode_QString_QString** bucket = (QHashNode_QString_QString**)(*(int*)((IntPtr)d + 4));
		int count = *(int*)((IntPtr)d + 24);
		while (count-- != 0)
		{
			QHashNode_QString_QString* ptr2 = (QHashNode_QString_QString*)(*(int*)bucket);
			bucket = (QHashNode_QString_QString**)((IntPtr)bucket + 4);
			while (ptr2 != end)
			{
				// The next link at offset 0 is read before the node is deleted, since the node
				// cannot be read afterwards.
				QHashNode_QString_QString* ptr3 = (QHashNode_QString_QString*)(*(int*)ptr2);
				deleteNode(a, ptr2);
				ptr2 = ptr3;
			}
		}
		// Runs once, after every bucket chain has been walked.
		qHashDestroyAndFree(d);
	}

	internal unsafe static void* deletingDestructor(QStyleOptionQ3ListViewItem* a, uint b)
	{
		qStyleOptionQ3ListViewItemDestroy(a);
		if ((b & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}

	internal unsafe static QHashNode_QString_QString* concrete_QString_QString(QHashData.Node* node)
	{
		// A plain cast: the generic node and the string-to-string node start at the same address.
		return (QHashNode_QString_QString*)node;
	}

	internal unsafe static void node_destruct(QList_customLineEditPtr* a, QList_customLineEditPtr.Node* from, QList_customLineEditPtr.Node* to)
	{
	}

	internal unsafe static void deleteNode(QHash_QString_QString* a, QHashNode_QString_QString* node)
	{
		// Flag 0 destroys only the contents. The memory itself goes back through qHashFreeNode,
		// using the data block read from the hash's first int.
		deletingDestructor(node, 0u);
		qHashFreeNode((QHashData*)(*(int*)a), node);
	}

	internal unsafe static void* deletingDestructor(QHashNode_QString_QString* a, uint b)
	{
		destructor(a);
		if ((b & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}

	/// <summary>
	/// Rounds half up by adding 0.5 and rounding down: 2.5 gives 3, -2.7 gives -3, and -2.5 gives
	/// -2.
	/// </summary>
	internal unsafe static int round(answerHandler* a, float value)
	{
		return (int)Math.Floor(value + 0.5);
	}

	internal unsafe static QFlags_QMessageBox_StandardButton* constructor(QFlags_QMessageBox_StandardButton* a, QMessageBox.StandardButton f)
	{
		*(int*)a = (int)f;
		return a;
	}

	internal unsafe static void destructor(QHash_QString_QString* a)
	{
		// Drops one reference on the shared data, and freeData tears down the nodes and buckets
		// only when qAtomicDeref reports that no owner remains.
		if (!qAtomicDeref((QBasicAtomicInt*)(*(int*)a + 8)))
		{
			freeData(a, (QHashData*)(*(int*)a));
		}
	}

	internal unsafe static QFlags_QMessageBox_StandardButton* constructor(QFlags_QMessageBox_StandardButton* a, void** b)
	{
		*(int*)a = 0;
		return a;
	}

	internal unsafe static void press(buttonPresses* a)
	{
		*(int*)((IntPtr)a + 20) = 1;
		pressed(a);
	}

	internal unsafe static void release(buttonPresses* a)
	{
		*(int*)((IntPtr)a + 20) = 0;
		released(a);
	}

	internal static float acosf(float _X)
	{
		// Computed in double precision and narrowed to float. Inputs outside -1 to 1 give NaN.
		return (float)Math.Acos(_X);
	}

	internal static double pow(double _X, int _Y)
	{
		// An integer exponent goes through repeated squaring in _Pow_int instead of Math.Pow.
		return _Pow_int(_X, _Y);
	}

	internal static float acos(float _X)
	{
		return acosf(_X);
	}

	internal static double _Pow_int(double _X, int _Y)
	{
		// Exponentiation by squaring: each set bit of the exponent's magnitude, lowest first,
		// multiplies in the current power of _X, and _X is squared between bits. Example: 3 to the
		// 5 (binary 101) gives 3, then 3 times 81, which is 243. An exponent of 0 returns 1.
		uint num;
		if (_Y >= 0)
		{
			num = (uint)_Y;
		}
		else
		{
			// Negating through uint handles int.MinValue, whose magnitude 2147483648 fits in uint
			// but not in int. Example: -3 becomes 3.
			num = (uint)(-(uint)_Y);
		}
		double num2 = 1.0;
		while (true)
		{
			if ((num & 1u) != 0u)
			{
				num2 *= _X;
			}
			num >>= 1;
			// The loop breaks before squaring, so no power is computed after the last bit.
			if (num == 0u)
			{
				break;
			}
			_X *= _X;
		}
		double result;
		// A negative exponent returns the reciprocal, so 2 to the -3 gives 0.125, and 0 to a
		// negative power gives infinity.
		if (_Y < 0)
		{
			result = 1.0 / num2;
		}
		else
		{
			result = num2;
		}
		return result;
	}

	internal unsafe static void detach(QList_QString* a)
	{
		if (qAtomicNotEquals((QBasicAtomicInt*)(*(int*)a), 1))
		{
			detach_helper(a);
		}
	}

	internal unsafe static void detach(ok* a)
	{
		if (qAtomicNotEquals((QBasicAtomicInt*)(*(int*)a + 8), 1))
		{
			detach_helper(a);
		}
	}

	internal unsafe static ok.iterator* constructor(ok.iterator* a, void* node)
	{
		*(int*)a = (int)node;
		return a;
	}

	internal unsafe static void detach(om* a)
	{
		if (qAtomicNotEquals((QBasicAtomicInt*)(*(int*)a + 8), 1))
		{
			detach_helper(a);
		}
	}

	internal unsafe static om.iterator* constructor(om.iterator* a, void* node)
	{
		*(int*)a = (int)node;
		return a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool same_key(QHashNode_ok* a, uint h0, QString* key0)
	{
		int result;
		if ((int)h0 == *(int*)((IntPtr)a + 4) && qStringEquals(key0, (QString*)((IntPtr)a + 8)))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool same_key(QHashNode_om* a, uint h0, QString* key0)
	{
		int result;
		if ((int)h0 == *(int*)((IntPtr)a + 4) && qStringEquals(key0, (QString*)((IntPtr)a + 8)))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	internal unsafe static QHashDummyNode_ok* constructor(QHashDummyNode_ok* a, QString* key0)
	{
		qStringCopy((QString*)((IntPtr)a + 8), key0);
		return a;
	}

	internal unsafe static QHashDummyNode_om* constructor(QHashDummyNode_om* a, QString* key0)
	{
		qStringCopy((QString*)((IntPtr)a + 8), key0);
		return a;
	}

	internal unsafe static void freeData(ok* a, QHashData* d)
	{
		QHashNode_ok* end = (QHashNode_ok*)d;
		QHashNode_ok** bucket = (QHashNode_ok**)(*(int*)((IntPtr)d + 4));
		int count = *(int*)((IntPtr)d + 24);
		while (count-- != 0)
		{
			QHashNode_ok* ptr2 = (QHashNode_ok*)(*(int*)bucket);
			bucket = (QHashNode_ok**)((IntPtr)bucket + 4);
			while (ptr2 != end)
			{
				QHashNode_ok* ptr3 = (QHashNode_ok*)(*(int*)ptr2);
				deleteNode(a, ptr2);
				ptr2 = ptr3;
			}
		}
		qHashDestroyAndFree(d);
	}

	internal unsafe static void freeData(om* a, QHashData* d)
	{
		QHashNode_om* end = (QHashNode_om*)d;
		QHashNode_om** bucket = (QHashNode_om**)(*(int*)((IntPtr)d + 4));
		int count = *(int*)((IntPtr)d + 24);
		while (count-- != 0)
		{
			QHashNode_om* ptr2 = (QHashNode_om*)(*(int*)bucket);
			bucket = (QHashNode_om**)((IntPtr)bucket + 4);
			while (ptr2 != end)
			{
				QHashNode_om* ptr3 = (QHashNode_om*)(*(int*)ptr2);
				deleteNode(a, ptr2);
				ptr2 = ptr3;
			}
		}
		qHashDestroyAndFree(d);
	}

	internal unsafe static QHashNode_ok* concrete_ok(QHashData.Node* node)
	{
		return (QHashNode_ok*)node;
	}

	internal unsafe static QHashNode_om* concrete_om(QHashData.Node* node)
	{
		return (QHashNode_om*)node;
	}

	internal unsafe static void deleteNode(ok* a, QHashNode_ok* node)
	{
		deletingDestructor(node, 0u);
		qHashFreeNode((QHashData*)(*(int*)a), node);
	}

	internal unsafe static void deleteNode(om* a, QHashNode_om* node)
	{
		deletingDestructor(node, 0u);
		qHashFreeNode((QHashData*)(*(int*)a), node);
	}

	internal unsafe static void* deletingDestructor(QHashNode_ok* a, uint b)
	{
		destructor(a);
		if ((b & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}

	internal unsafe static void* deletingDestructor(QHashNode_om* a, uint b)
	{
		destructor(a);
		if ((b & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}

	internal unsafe static void destructor(QHashNode_ok* a)
	{
		// Only the key string at offset 8 is destroyed, which is the node part that needs
		// teardown.
		qStringDestroy((QString*)((IntPtr)a + 8));
	}

	internal unsafe static void destructor(QHashNode_om* a)
	{
		qStringDestroy((QString*)((IntPtr)a + 8));
	}

	internal unsafe static QStringList* constructor(QStringList* a)
	{
		constructor((QList_QString*)a);
		return a;
	}

	/// <summary>
	/// Runs the calculation steps in order. The flag at offset 56 is cleared first and is checked
	/// again after each later step, so a step that sets it stops everything after it, including the
	/// final resultReady and finished calls.
	/// </summary>
	internal unsafe static void run(calculate* a)
	{
		*(sbyte*)((IntPtr)a + 56) = 0;
		owx(*(int*)((IntPtr)a + 20));
		owu(*(int*)((IntPtr)a + 8));
		owy(*(int*)((IntPtr)a + 24));
		owy(*(int*)((IntPtr)a + 28));
		firstStage(a);
		// Checked again after every step because firstStage, checkSecondInput and checkThirdInput
		// may each set the flag.
		if (*(sbyte*)((IntPtr)a + 56) == 0)
		{
			checkSecondInput(a);
		}
		if (*(sbyte*)((IntPtr)a + 56) == 0)
		{
			checkThirdInput(a);
		}
		if (*(sbyte*)((IntPtr)a + 56) == 0)
		{
			resultReady(a, true);
			finished(a);
		}
	}

	internal unsafe static void firstStage(calculate* a)
	{
		// This stage consists of checkFirstInput alone. run checks the stop flag after it returns.
		checkFirstInput(a);
	}

	internal unsafe static double min(calculate* a, double one, double two)
	{
		double result;
		// On a tie, or when either value is NaN, the comparison fails and two is returned.
		if (one < two)
		{
			result = one;
		}
		else
		{
			result = two;
		}
		return result;
	}

	internal unsafe static double max(calculate* a, double one, double two)
	{
		double result;
		// Follows the same tie and NaN rule as min: two is returned whenever one > two is false.
		if (one > two)
		{
			result = one;
		}
		else
		{
			result = two;
		}
		return result;
	}

	internal unsafe static double log2(calculate* a, double input)
	{
		// Change of base: log2(8) is about 2.079 / 0.693, which is 3. Zero gives negative infinity
		// and negative inputs give NaN, following Math.Log.
		return Math.Log(input) / Math.Log(2.0);
	}

	/// <summary>
	/// Wraps an angle toward 0..360. A negative input is wrapped by its remainder, so -30 gives 330
	/// and -400 gives 320. Inputs above 360 use the remainder, so 370 gives 10 and 720 gives 0;
	/// exactly 360 is returned unchanged.
	/// </summary>
	internal unsafe static uint normalizeAngle(calculate* a, int rawAngle)
	{
		uint result3;
		if (rawAngle < 0)
		{
			// Adding 360 after the first remainder lifts the value into 1 to 360, and the second
			// remainder maps 360 to 0, so -360 gives 0.
			result3 = (uint)((rawAngle % 360 + 360) % 360);
		}
		else
		{
			uint result2;
			if (rawAngle > 360)
			{
				result2 = (uint)(rawAngle % 360);
			}
			else
			{
				result2 = (uint)rawAngle;
			}
			result3 = result2;
		}
		return result3;
	}

	internal unsafe static void detach(QList_int* a)
	{
		if (qAtomicNotEquals((QBasicAtomicInt*)(*(int*)a), 1))
		{
			detach_helper(a);
		}
	}

	internal unsafe static void destructor(ok* a)
	{
		if (!qAtomicDeref((QBasicAtomicInt*)(*(int*)a + 8)))
		{
			freeData(a, (QHashData*)(*(int*)a));
		}
	}

	internal unsafe static void destructor(om* a)
	{
		if (!qAtomicDeref((QBasicAtomicInt*)(*(int*)a + 8)))
		{
			freeData(a, (QHashData*)(*(int*)a));
		}
	}

	internal unsafe static void destructor(QList_int* a)
	{
		if (*(int*)a != 0 && !qAtomicDeref((QBasicAtomicInt*)(*(int*)a)))
		{
			free(a, (QListData.Data*)(*(int*)a));
		}
	}

	internal unsafe static void detach_helper(QList_int* a)
	{
		QListData.Data* pData = null;
		QList_int.Node* pFrom = (QList_int.Node*)qListBegin((QListData*)a);
		pData = qListDetach((QListData*)a);
		node_copy(a, (QList_int.Node*)qListBegin((QListData*)a), (QList_int.Node*)qListEnd((QListData*)a), pFrom);
		if (!qAtomicDeref((QBasicAtomicInt*)pData))
		{
			free(a, pData);
		}
	}

	internal unsafe static void node_construct(QList_int* a, QList_int.Node* n, int* t)
	{
		*(int*)n = *(int*)t;
	}

	internal unsafe static void free(QList_int* a, QListData.Data* d)
	{
		node_destruct(a, (QList_int.Node*)((IntPtr)d + 20 + *(int*)((IntPtr)d + 8) * 4), (QList_int.Node*)((IntPtr)d + 20 + *(int*)((IntPtr)d + 12) * 4));
		if (qAtomicEquals((QBasicAtomicInt*)d, 0))
		{
			qFree(d);
		}
	}

	internal unsafe static void node_copy(QList_int* a, QList_int.Node* from, QList_int.Node* to, QList_int.Node* src)
	{
	}

	internal unsafe static void node_destruct(QList_int* a, QList_int.Node* from, QList_int.Node* to)
	{
	}

	internal unsafe static QStringList* append(QStringList* a, QString* str)
	{
		// Delegates through the same-layout cast and returns the list itself, so appends can be
		// chained.
		append((QList_QString*)a, str);
		return a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool eventFilter(combinePage* a, QObject* @object, QEvent* @event)
	{
		bool result;
		if (qEventType(@event) == QEvent.Type.Wheel)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	internal unsafe static void destructor(QForeachContainer_QStringList* a)
	{
		destructor((QStringList*)a);
	}

	internal unsafe static void updateControls(combinePage* a, int b)
	{
		// The checked state of the widget read at offset 28 plus 88 decides whether the widgets at
		// 28 plus 96 and 28 plus 100 are enabled together.
		if (qIsChecked(*(int*)((IntPtr)a + 28 + 88)))
		{
			qSetEnabled(*(int*)((IntPtr)a + 28 + 96), true);
			qSetEnabled(*(int*)((IntPtr)a + 28 + 100), true);
		}
		else
		{
			qSetEnabled(*(int*)((IntPtr)a + 28 + 96), false);
			qSetEnabled(*(int*)((IntPtr)a + 28 + 100), false);
		}
		// controlsChanged runs on both branches, so listeners are told about every update.
		controlsChanged(a);
	}

	internal unsafe static QFlags_OpenModeFlag* constructor(QFlags_OpenModeFlag* a, QIODevice.OpenModeFlag f)
	{
		*(int*)a = (int)f;
		return a;
	}

	internal unsafe static ku* constructor(ku* a, void** b)
	{
		*(int*)a = 0;
		return a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool condition(QForeachContainer_QStringList* a)
	{
		// The counter at offset 4 is read and then incremented, so the test can pass only while
		// the counter was 0 and the iterators at 8 and 12 differ. Example: counter 0 and unequal
		// iterators give true and leave the counter at 1, and the next call returns false.
		int num = *(int*)((IntPtr)a + 4);
		*(int*)((IntPtr)a + 4) = *(int*)((IntPtr)a + 4) + 1;
		int result;
		if (num == 0 && notEquals((QList_QString.const_iterator*)((IntPtr)a + 8), (QList_QString.const_iterator*)((IntPtr)a + 12)))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	internal unsafe static QString* item(QList_QString.const_iterator* a)
	{
		return item((QList_QString.Node*)(*(int*)a));
	}

	internal unsafe static QList_QString.const_iterator* increment(QList_QString.const_iterator* a)
	{
		*(int*)a = *(int*)a + 4;
		return a;
	}

	internal unsafe static QFlags_OpenModeFlag* constructor(QFlags_OpenModeFlag* a, void** b)
	{
		*(int*)a = 0;
		return a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool notEquals(QList_QString.const_iterator* a, QList_QString.const_iterator* o)
	{
		int result;
		// Iterators are compared only by the node address they store.
		if (*(int*)a != *(int*)o)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	internal unsafe static QStringList* qForeachPointer(QStringList* a)
	{
		return default(QStringList*);
	}

	internal unsafe static QForeachContainer_QStringList* qForeachContainer(QForeachContainerBase* @base, QStringList* __unnamed001)
	{
		// Reinterprets the base pointer as the string-list container. The second argument's type
		// only selects this overload.
		return (QForeachContainer_QStringList*)@base;
	}

	internal unsafe static QList_QString.const_iterator* constBegin(QList_QString* a, QList_QString.const_iterator* b)
	{
		// Writes the begin node address into the caller-supplied iterator and returns that same
		// iterator.
		constructor(b, (QList_QString.Node*)qListBegin((QListData*)a));
		return b;
	}

	internal unsafe static QList_QString.const_iterator* constEnd(QList_QString* a, QList_QString.const_iterator* b)
	{
		// Writes the end address, one past the last live slot, into the caller's iterator, which
		// is the stop point for notEquals.
		constructor(b, (QList_QString.Node*)qListEnd((QListData*)a));
		return b;
	}

	internal unsafe static QList_QString.const_iterator* constructor(QList_QString.const_iterator* a, QList_QString.Node* n)
	{
		*(int*)a = (int)n;
		return a;
	}
}
