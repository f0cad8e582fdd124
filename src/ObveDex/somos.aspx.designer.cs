namespace ObveDex {
    
    
    public partial class somos {
    }
}
