/* Stand-in for Windows' user32.dll (FindWindow, SetParent), mapped by the designer's Mono dllmap.
   There are no Windows windows here: FindWindow finds none, and nothing is reparented. */

int FindWindow(const char *class_name, const char *window_name)
{
    (void)class_name;
    (void)window_name;
    return 0;
}

int SetParent(int child, int new_parent)
{
    (void)child;
    (void)new_parent;
    return 0;
}
