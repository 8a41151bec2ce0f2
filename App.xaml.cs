using System.Windows;


namespace PROG2120_Project {
    public partial class App : System.Windows.Application {
    }
}
