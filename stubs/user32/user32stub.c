/*
 * Stands in for Windows user32.dll SendMessage under Mono on Linux.
 *
 * Only the messages the code sends to a rich text box (002 AutoScrollTextBox, 009 NspMessageView)
 * are done: EM_GETFIRSTVISIBLELINE and EM_LINESCROLL act on Mono's own TextBoxBase (its lines and
 * its vertical scroll bar), reached through the Mono runtime that loaded this library. Anything
 * else, WM_SETREDRAW included (Mono has no redraw switch), returns 0.
 */
#include <mono/metadata/appdomain.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/class.h>
#include <mono/metadata/image.h>
#include <mono/metadata/object.h>

#define EM_GETFIRSTVISIBLELINE 0xCE
#define EM_LINESCROLL          0xB6

typedef struct { int x, y; } Point;

static MonoClass *klass(const char *name)
{
	MonoImage *image = mono_image_loaded("System.Windows.Forms");
	return image ? mono_class_from_name(image, "System.Windows.Forms", name) : NULL;
}

/* Calls a method of obj (NULL for a static one) declared on cls; NULL if it threw. */
static MonoObject *call(MonoClass *cls, MonoObject *obj, const char *name, int argc, void **args)
{
	MonoObject *exc = NULL, *ret;
	MonoMethod *method = mono_class_get_method_from_name(cls, name, argc);
	if (!method)
		return NULL;
	if (obj)
		method = mono_object_get_virtual_method(obj, method);
	ret = mono_runtime_invoke(method, obj, args, &exc);
	return exc ? NULL : ret;
}

static int call_int(MonoClass *cls, MonoObject *obj, const char *name, int argc, void **args)
{
	MonoObject *ret = call(cls, obj, name, argc, args);
	return ret ? *(int *)mono_object_unbox(ret) : 0;
}

static int first_visible_line(MonoClass *tbb, MonoObject *box)
{
	Point pt = { 1, 1 };
	void *args[1] = { &pt };
	int index = call_int(tbb, box, "GetCharIndexFromPosition", 1, args);
	args[0] = &index;
	return call_int(tbb, box, "GetLineFromCharIndex", 1, args);
}

/* Top of a line in client pixels. */
static int line_top(MonoClass *tbb, MonoObject *box, int line)
{
	void *args[1] = { &line };
	int index = call_int(tbb, box, "GetFirstCharIndexFromLine", 1, args);
	MonoObject *ret;
	args[0] = &index;
	ret = call(tbb, box, "GetPositionFromCharIndex", 1, args);
	return ret ? ((Point *)mono_object_unbox(ret))->y : 0;
}

/* Scrolls by lines (down for positive) with the box's vertical scroll bar, whose Value is the
 * pixel offset of the view. */
static int line_scroll(MonoClass *tbb, MonoObject *box, int lines)
{
	MonoClass *sb = klass("ScrollBar");
	MonoClassField *field = mono_class_get_field_from_name(tbb, "vscroll");
	MonoObject *vscroll = NULL;
	void *args[1];
	int first, last, length, target, value, min, max;

	if (!sb || !field)
		return 0;
	mono_field_get_value(box, field, &vscroll);
	if (!vscroll)
		return 0;
	first = first_visible_line(tbb, box);
	length = call_int(tbb, box, "get_TextLength", 0, NULL);
	args[0] = &length;
	last = call_int(tbb, box, "GetLineFromCharIndex", 1, args);
	target = first + lines;
	if (target < 0)
		target = 0;
	if (target > last)
		target = last;
	value = call_int(sb, vscroll, "get_Value", 0, NULL) + line_top(tbb, box, target) - line_top(tbb, box, first);
	min = call_int(sb, vscroll, "get_Minimum", 0, NULL);
	max = call_int(sb, vscroll, "get_Maximum", 0, NULL) - call_int(sb, vscroll, "get_LargeChange", 0, NULL) + 1;
	if (value > max)
		value = max;
	if (value < min)
		value = min;
	args[0] = &value;
	call(sb, vscroll, "set_Value", 1, args);
	return 1;
}

int SendMessage(void *hwnd, int msg, int wParam, int lParam)
{
	MonoClass *control = klass("Control"), *tbb = klass("TextBoxBase");
	MonoObject *box;
	void *args[1] = { &hwnd };

	if (!control || !tbb)
		return 0;
	box = call(control, NULL, "FromHandle", 1, args);
	if (!box || !mono_class_is_subclass_of(mono_object_get_class(box), tbb, 0))
		return 0;
	switch (msg) {
	case EM_GETFIRSTVISIBLELINE:
		return first_visible_line(tbb, box);
	case EM_LINESCROLL:
		return line_scroll(tbb, box, lParam);
	}
	return 0;
}
