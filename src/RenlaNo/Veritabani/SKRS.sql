-- SKRS veritabanı: kod sistemleri ve her sistemin tablosunu açan yordam; kolonları kod değerleri geldikçe eklenir.
create table sistemler (kodu varchar(50) primary key, adi varchar(200), DbTablo varchar(100))
GO
create procedure sp_tabloCreate @tablo varchar(100)
as
exec ('create table ' + @tablo + ' (ID int identity(1,1) primary key)')
GO
