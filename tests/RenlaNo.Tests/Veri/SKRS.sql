-- Testlerin SKRS verisi: servisler.txt'deki kod sistemleri ve tabloları.
insert into sistemler (kodu, adi, DbTablo) values ('784d0f4f-0603-4425-937f-1a3941fc3a1f', 'Cinsiyet', 'SKRS_CINSIYET'), ('d650777a-3d4d-a259-e040-7c0a01167a83', 'Uyruk', 'SKRS_UYRUK')
GO
