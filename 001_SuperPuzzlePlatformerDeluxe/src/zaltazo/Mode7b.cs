namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    class Mode7b : Mode7Ice
    {
        public Mode7b(string _texture = "Env/Checker", int _x = 200, float _scrollSpeed = 0.3f, int _skewing = 32, float _focalLength = 0.045f)
            : base(_texture, _x, _scrollSpeed, _skewing, _focalLength)
        {
        }
    }
}
